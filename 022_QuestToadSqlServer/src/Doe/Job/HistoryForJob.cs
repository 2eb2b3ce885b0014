/*
 * Plain mutable record for one row of job history: run time, result, notification, message,
 * duration text, an ok flag and a picture or picture index for display.
 */
using System.Drawing;

namespace Quest.Toad.SqlServer.Doe.Job
{
	internal sealed class HistoryForJob
	{
		private int m_ID;
		/// <summary>
		/// Every string field starts as string.Empty, so readers get an empty string rather than
		/// null until a value is set; Picture alone starts as null.
		/// </summary>
		private string m_Name = string.Empty;
		private string m_RunAt = string.Empty;
		private string m_Result = string.Empty;
		private string m_Notification = string.Empty;
		private Image m_Picture;
		private string m_Message = string.Empty;
		/// <summary>
		/// Ok starts as false, and the id and picture index start at 0.
		/// </summary>
		private bool m_OK;
		private int m_PictureIndex;
		private string m_Durstring = string.Empty;

		public int Id
		{
			get { return m_ID; }
			set { m_ID = value; }
		}
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		public string RunAt
		{
			get { return m_RunAt; }
			set { m_RunAt = value; }
		}
		public string Result
		{
			get { return m_Result; }
			set { m_Result = value; }
		}
		public string Notification
		{
			get { return m_Notification; }
			set { m_Notification = value; }
		}
		public Image Picture
		{
			get { return m_Picture; }
			set { m_Picture = value; }
		}
		public string Message
		{
			get { return m_Message; }
			set { m_Message = value; }
		}
		public bool Ok
		{
			get { return m_OK; }
			set { m_OK = value; }
		}
		public int PictureIndex
		{
			get { return m_PictureIndex; }
			set { m_PictureIndex = value; }
		}
		public string DurString
		{
			get { return m_Durstring; }
			set { m_Durstring = value; }
		}
	}
}
