/*
 * Shows the elements of one security label component as a grid of level, element and parent
 * element. The constructor passes the component name from the path as the query's only parameter.
 * Done sets the column captions before the base handling runs.
 */
using Quest.Toad.Util;
using System;

namespace Quest.Toad.DB2.Trl.LbacSystem
{
	public sealed class SecurityLabelComponentElementsTrl : DB2BaseGridViewTrl
	{
		protected internal override Quest.Toad.Db.Sql GenerateSql()
		{
			// The recursive part starts from elements with no parent at level 1 and adds each
			// child one level below its parent. For example, root A with child B and grandchild C
			// gives A at 1, B at 2 and C at 3. Elements whose parent chain never reaches a null
			// parent are not returned. There is no ORDER BY, so the database decides the row
			// order.
			string sql = @"
WITH e(name, parent) AS
    (
    SELECT ELEMENTVALUE, PARENTELEMENTVALUE    
    FROM SYSCAT.SECURITYLABELCOMPONENTS c
    INNER JOIN SYSCAT.SECURITYLABELCOMPONENTELEMENTS el
        ON el.COMPID = c.COMPID
    WHERE COMPNAME = ?
    ),
 n(level, name, parent) AS
    (
    SELECT 1, name, parent
    FROM e
    WHERE parent IS NULL
           
    UNION ALL
           
    SELECT n.level + 1, nplus1.name, nplus1.parent 
    FROM e as nplus1, n
    WHERE n.name = nplus1.parent 
    )
SELECT level, name AS ELEMENT, parent AS PARENTELEMENT FROM n
FOR FETCH ONLY WITH UR
";
			return new Quest.Toad.Db.Sql(GetType(), GetType().FullName, "Security Label Component Elements", sql, "DB2", "9.5");
		}

		protected override void Done(object sender, EventArgs args)
		{
			// The keys are upper case because DB2 folds the unquoted aliases, including level, to
			// upper case in the result.
			SetColumnCaptions((System.Collections.Generic.IDictionary<string, string>)new System.Collections.Generic.Dictionary<string, string>
			{
				{
					"LEVEL",
					Global.GetString("Level")
				},
				{
					"ELEMENT",
					Global.GetString("Element")
				},
				{
					"PARENTELEMENT",
					Global.GetString("Parent Element")
				}
			});
			base.Done(sender, args);
		}

		public SecurityLabelComponentElementsTrl(string trl, Quest.Toad.Db.IConnection conn)
			: base(trl, conn)
		{
			Name = Global.GetString("Elements");
			Parameters = new object[1] { base.Parser.DatabaseObject };
		}

		public override string HelpTopic => "Security_Label_Components\\Security_Label_Component_Elements.htm";
	}
}
