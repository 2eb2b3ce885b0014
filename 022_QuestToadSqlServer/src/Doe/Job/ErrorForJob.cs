/*
 * Plain mutable holder for two job steps, each given by an id and a name, with no checks between
 * them; ids start at 0 and names at null until set.
 */
namespace Quest.Toad.SqlServer.Doe.Job
{
	internal sealed class ErrorForJob
	{
		private int m_FirstStepID;
		private int m_SecondStepID;
		private string m_FistStepName;
		private string m_SecondStepName;
		public int FirstStepId
		{
			get { return m_FirstStepID; }
			set { m_FirstStepID = value; }
		}
		public int SecondStepId
		{
			get { return m_SecondStepID; }
			set { m_SecondStepID = value; }
		}
		public string FistStepName
		{
			get { return m_FistStepName; }
			set { m_FistStepName = value; }
		}
		public string SecondStepName
		{
			get { return m_SecondStepName; }
			set { m_SecondStepName = value; }
		}
	}
}
