/*
 * Plain property bag for one default; ObjectDependencyTrl matches its Owner against a dependency
 * row's owner when resolving defaults.
 */
using System;

namespace Quest.Toad.SAP.Trl.ASE.Default
{
	public class DefaultData
	{
		public double ID { get; set; }

		public String Owner { get; set; }

		public bool TableConstraint { get; set; }

		public String TableName { get; set; }

		public String TableOwner { get; set; }

		public String TableColumn { get; set; }

		public String DefaultValue { get; set; }
	}
}
