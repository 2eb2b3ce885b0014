// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraEditors.Registrator
{
    /// <summary>A registered editor: its name and the types that make it up.</summary>
    public partial class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, object painter, bool designTimeVisible, EditImageIndexes image, Type accessibleType)
        {
            Name = name; EditorType = editorType; PropertiesType = propertiesType;
        }
        public string Name { get; private set; }
        public Type EditorType { get; private set; }
        public Type PropertiesType { get; private set; }
    }
}
