/*
 * Pairs a column name with its data type; both are set in the constructor and only getters expose
 * them.
 */
using System;

namespace Quest.Toad.Oracle.Doe.Index
{
 public sealed class IndexColumn
 {
 	private string columnName;
 	private string dataType;
 	public IndexColumn(string columnName,string dataType)
 	{
 		this.columnName=columnName;
 		this.dataType=dataType;
 	}
 	
 	public string ColumnName{get{return columnName;}}
 	
 	public string DataType{get{return dataType;}}
 }
}
