/*
 * Holds one block of styled HTML content with a GUID, a visibility flag, a style value and a
 * ContainerProperty, and saves it to and loads it from XML. GetPureText flattens the HTML to its
 * text, keeping only br and div breaks. ResetContainerText and UpdateTimeStamp use that flattened
 * text to rewrite Html. Clone and UpdateValues copy state between containers, and each gives the
 * target its own ContainerProperty.
 */
namespace Quest.Analytics.Model
{
	using System;
	using System.Xml;
    using System.Linq;
	using System.Text.RegularExpressions;
	using Quest.Analytics.Model.Enums;
	using Quest.Analytics.Utils;
	public class ElementContainer : ICloneable,IComponentXML
	{
		#region Property
        private Guid _guid;
        private ContainerProperty _property;
		private string _html = string.Empty;
		private bool _isVisible;

		public Guid GUID
		{
            get 
			{ 
				return _guid;
			}
            set 
			{
                 _guid = value;
			}
		}

        public ContainerProperty Property 
		{
			get
			{
				return _property;
			}
			set 
			{
				_property = value;
			}
		}

		
		public Quest.Analytics.Model.Enums.ElementStyle Style { get; set; }
		
		/// <summary>
		/// String form of Style used by GetXml and Load; the setter uses case-sensitive Enum.Parse,
		/// so a name that is not an ElementStyle member throws.
		/// </summary>
		public string STYLE 
		{
            get { return Style.ToString(); }
            set { Style = (Quest.Analytics.Model.Enums.ElementStyle)Enum.Parse(typeof(Quest.Analytics.Model.Enums.ElementStyle), value); }
		}

		public bool IsVisible 
		{
			get
			{
				return _isVisible;
			}
			set 
			{
				_isVisible = value;
			}
		}
        
		public string Html 
		{
            get { return _html; }
            set { _html = value; }
        }

		#endregion

		#region Constructor
		public ElementContainer()
		{
			GUID = System.Guid.NewGuid();
			_property = new ContainerProperty();
		}
		#endregion Constructor

		#region Clone Method
		/// <summary>
		/// MemberwiseClone copies GUID, Style, Html and IsVisible as they are, so the copy keeps
		/// the source's GUID; only Property is replaced with its own clone.
		/// </summary>
		public object Clone() 
		{
			ElementContainer container = new ElementContainer();
			container = (ElementContainer)this.MemberwiseClone();
			container.Property = (ContainerProperty)Property.Clone();
			return container;
		}
		#endregion Clone Method

		/// <summary>
		/// Copies only visibility, HTML and a cloned Property; GUID and Style stay unchanged, and
		/// CssClass is then rebuilt from the copied property map.
		/// </summary>
		public void UpdateValues(ElementContainer container)
		{
			this.IsVisible = container.IsVisible;
			this.Html = container.Html;
            this.Property = (ContainerProperty)container.Property.Clone();
            this.Property.CssClass = this.Property.BuildPropertyMap();
		}

		/// <summary>
		/// Html is left untouched when the flattened text is empty or whitespace.
		/// </summary>
		public void ResetContainerText()
		{
			string text = this.GetPureText();

			if (!string.IsNullOrWhiteSpace(text))
				this.Html = text;
		}

    #region Update Time Stamp
    /// <summary>
    /// Updates the Time Stamp
    /// </summary>

    public void UpdateTimeStamp()
    {
      string phrase = GetPureText();
      if (phrase == string.Empty)
      {
        if (Html != string.Empty)
          phrase = Html;
      }
      string[] words = phrase.Split(' ');

      //Checking the number of the elements that are separeted with space and empty 
      //only the last 2 items are need to be checked for date and time
      int wordItems = words.Count(o => o != string.Empty);
      if (wordItems >= 2)
      {
        // The last two array entries are joined even if one is empty: 'edited A B' gives 'A B',
        // but 'edited A B ' gives 'B ' because a trailing space leaves an empty final entry.
        string datetime = words[words.Length - 2] + " " + words[words.Length - 1];
        DateTime date = DateTime.Now;
        DateTime dateTime;
        if (DateTime.TryParse(datetime, out dateTime))
        {
          // Replaces every occurrence in the raw Html; if markup sits between the two words there,
          // the joined text is not found and Html stays the same.
          Html = Html.Replace(datetime, date.toDisplayString(true));
        }
      }
    }
    #endregion Update Time Stamp

    #region GetPureText
    public string GetPureText()
		{
			// Each match runs lazily up to the next '>' and captures text up to the following '<'.
			// For 'Hi<b>bold</b> x' the only match is 'Hi<b>bold<' with group 'bold'.
			Regex k = new Regex(@".*?\>(.*?)\<.*?");
			var match = k.Matches(Html);
			string editedVersion = "";
			foreach(Match item in match)
			{
			
				string itemWithoutMarkUp = item.Groups[1].Value;
                string fullItem = item.Groups[0].Value;

                //Check for new line
                int indexOfBR = fullItem.IndexOf("br>");
                int indexOfDiv = fullItem.IndexOf("div>");
                if (indexOfBR!=-1)
                {
                    if (string.IsNullOrEmpty(itemWithoutMarkUp))
                    {
                        editedVersion += "<br>";
                    }
                    else if (indexOfBR < fullItem.IndexOf(itemWithoutMarkUp))
                    {
                        editedVersion += "<br>" + itemWithoutMarkUp;
                    }
                }
                else if (indexOfDiv != -1)
                {
                    // Here indexOfBR is -1, so any non-empty text is wrapped in a div pair, and an
                    // empty capture adds only '<div>'.
                    if (string.IsNullOrEmpty(itemWithoutMarkUp))
                    {
                        editedVersion += "<div>";
                    }
                    else if (indexOfBR < fullItem.IndexOf(itemWithoutMarkUp))
                    {
                        editedVersion += "<div>" + itemWithoutMarkUp + "</div>";
                    }
                }
                else
                {
                    editedVersion += itemWithoutMarkUp;
                }
			}

            //Adding the last item of string
            int IndexOfFist = Html.IndexOf('<');
            // Text before the first '<' is never captured, so it is prefixed here: the example
            // becomes 'Hibold'.
            if (IndexOfFist != -1)
            {
                editedVersion = Html.Substring(0, IndexOfFist) + editedVersion;
            }
            int lastIndex = Html.LastIndexOf('>');
            // Appends text after the last '>', with a '<br>' marker when that '>' closes a literal
            // '<br>'; the example ends as 'Hibold x'.
            if (lastIndex != -1 && lastIndex != Html.Length - 1)
            {
                if (Html.LastIndexOf("<br>") == lastIndex - 3)
                {
                    editedVersion += "<br>" + Html.Substring(lastIndex + 1, Html.Length - lastIndex - 1);
                }
                else
                {
                    editedVersion += Html.Substring(lastIndex + 1, Html.Length - lastIndex - 1);
                }               
            }
            // Html without tags yields nothing above, so plain text comes back unchanged.
            if(string.IsNullOrEmpty(editedVersion) && Html.Length!= 0)
                editedVersion = Html;
            return editedVersion;
		}
		#endregion GetPureText

		#region GetXml , Load
		public XmlElement GetXml(XmlDocument xDoc)
		{
			XmlElement xStyle = xDoc.CreateElement("ElementContainer");
			xStyle.SetAttribute("GUID", GUID.ToString());
			xStyle.SetAttribute("IsVisible", IsVisible.ToString());
			xStyle.SetAttribute("Style", this.STYLE);

            //Html
			XmlElement xtitle = xDoc.CreateElement("HTML");
			// CDATA keeps the markup from being escaped.
			xtitle.AppendChild(xDoc.CreateCDataSection(this.Html));
            xStyle.AppendChild(xtitle);

            xStyle.AppendChild(Property.GetXml(xDoc));
			return xStyle;
		}

		/// <summary>
		/// The GUID, IsVisible and Style attributes are required, and so is an HTML child whose
		/// first node is CDATA, as GetXml writes it; a missing one throws.
		/// </summary>
		public void Load(XmlElement objXmlEleComponent)
		{
			GUID = new System.Guid(objXmlEleComponent.Attributes["GUID"].Value);
			IsVisible = bool.Parse(objXmlEleComponent.Attributes["IsVisible"].Value);
			STYLE = objXmlEleComponent.Attributes["Style"].Value;
            Html = (objXmlEleComponent["HTML"].ChildNodes[0] as XmlCDataSection).Value;
            Property = new ContainerProperty();
            Property.Load(objXmlEleComponent["Property"]);
		}

		public object GetComponentType()
		{
			throw new NotImplementedException();
		}
		#endregion GetXml , Load
	}
}
