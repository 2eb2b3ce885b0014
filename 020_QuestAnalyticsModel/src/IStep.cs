/*
 * A step is an XML-persistable component that reports its type as a string.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
	public interface IStep : IComponentXML
	{
		string GetStepType();
	}
}
