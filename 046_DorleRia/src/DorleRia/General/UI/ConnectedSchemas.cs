namespace DorleRia.General.UI
{
	/// <summary>
	/// Репрезентация класса ChoosenSchema
	/// </summary>
	public class ChoosenSchemaPair
	{
		#region private vars
		/// <summary>
		/// Schema name on the source side of the pairing.
		/// </summary>
		private string m_SourceItem;		//	Имя Schema для Source
		private string m_TargetItem;		//	Имя Schema для Target
		/// <summary>
		/// Tells the UI whether this pairing may be deleted. It defaults to false.
		/// </summary>
		private bool m_AllowRemove;			//	Можно ли данную связку удалить?
		#endregion

		#region public string SourceItem
		public string SourceItem 
		{
			get {return m_SourceItem;}
			set {m_SourceItem = value;}
		}
		#endregion
		
		#region public string TargetItem
		public string TargetItem 
		{
			get {return m_TargetItem;}
			set {m_TargetItem = value;}
		}
		#endregion
		
		#region public bool AllowRemove
		public bool AllowRemove 
		{
			get {return m_AllowRemove;}
			set {m_AllowRemove = value;}
		}
		#endregion
	}

	/// <summary>
	/// Summary description for ConnectedSchemas.
	/// </summary>
	public class ConnectedSchemas
	{
		#region vars
		private ChoosenSchemaPair m_SchemaItem;	// в данный момент выбранный для переименовывания элемент.
		private string[] m_SourceList;			//	Список доступных томе Схем у Source
		private string[] m_TargetList;			//	Список доступных томе Схем у Target
		private string m_SourceDescription;		//	Описание у Source
		private string m_TargetDescription;		//	Описание у Target
		#endregion

		#region public ConnectedSchemas()
		/// <summary>
		/// Creates an empty pair, so SchemaPairItem is never null unless the setter is given null.
		/// </summary>
		public ConnectedSchemas()
		{
			m_SchemaItem = new ChoosenSchemaPair();
		}
		#endregion

		#region public ChoosenSchemaPair SchemaPairItem
		public ChoosenSchemaPair SchemaPairItem 
		{
			get {return m_SchemaItem;}
			set {m_SchemaItem = value;}
		}
		#endregion
		
		#region public string[] SourceList
		/// <summary>
		/// Stays null until it is assigned; callers should check before enumerating it.
		/// </summary>
		public string[] SourceList 
		{
			get {return m_SourceList;}
			set {m_SourceList = value;}
		}
		#endregion
		
		#region public string[] TargetList
		/// <summary>
		/// Like SourceList, this is null until it is assigned.
		/// </summary>
		public string[] TargetList 
		{
			get {return m_TargetList;}
			set {m_TargetList = value;}
		}
		#endregion

		#region public string SourceDescription
		public string SourceDescription
		{
            get { return m_SourceDescription; }
            set { m_SourceDescription = value; }
		}
		#endregion
		
		#region public string TargetDescription
		public string TargetDescription 
		{
			get {return m_TargetDescription;}
			set {m_TargetDescription = value;}
		}
		#endregion
	}
}
