/*
 * Maps GUID strings to help items (a link value, a help file name and a description) and raises
 * OnHelp when a registered GUID is shown. Outside code reaches HelpSystem through the lazily
 * created static Instance, whose constructor fills the table through FillTopics. The lookup
 * methods read that table by exact key. The control-search methods walk a Windows Forms control
 * tree to find the IGUIDHelper whose GUID should pick the topic, trying the active control chain
 * first, then the container, then its visible children.
 */
using System;

namespace DorleRia.General.UI.Help
{
    /// <summary>
    /// Holds one help topic. The constructor assigns through the properties, and each setter stores
    /// only a value that differs from the current one, which gives the same result as a direct
    /// assignment.
    /// </summary>
    public class HelpItem
    {
        string m_HTMLLink;
        string m_FileName;
        string m_Description;
        
        public HelpItem( string link, string file, string description )
        {
            HTMLLink = link;
            FileName = file;
            Description = description;
        }

        public string HTMLLink
        {
            get{return m_HTMLLink;}
            set
            {
                if( m_HTMLLink != value )					
                {
                    m_HTMLLink = value;
                }
            }
        }

        public string FileName
        {
            get{return m_FileName;}
            set
            {
                if( m_FileName != value )					
                {
                    m_FileName = value;
                }
            }
        }

        public string Description
        {
            get{return m_Description;}
            set
            {
                if( m_Description != value )					
                {
                    m_Description = value;
                }
            }
        }
    }

    public class HelpSystem
    {		
    
        /// <summary>
        /// Holds HelpItem values keyed by GUID string. Keys compare as ordinary strings with case
        /// included, so a caller must pass the GUID with the same letter casing it was registered
        /// with.
        /// </summary>
        System.Collections.Hashtable m_topics;
        /// <summary>
        /// Protected, so a derived class can store its own object here before Instance is first
        /// read.
        /// </summary>
        protected static HelpSystem m_Instance = null;

        /// <summary>
        /// Resource text appended to the GUID in the exception ShowHelp throws for an unknown key.
        /// </summary>
        public static readonly string CommonData_HelpSystem_UnregisteredGUID 
            = DorleRia.General.UI.Properties.Resources.CommonUI_HelpSystem_UnregisteredGUID;

        protected HelpSystem()
        {
            FillTopics();
        }

        /// <summary>
        /// Builds a new table on every call. Hashtable.Add throws ArgumentException on a repeated
        /// key, so each GUID must be unique. Because this method is virtual and called from the
        /// constructor, an override runs before a derived class's constructor body.
        /// </summary>
        protected virtual void FillTopics()
        {
            m_topics = new System.Collections.Hashtable();

            m_topics.Add( "BCC1DB5C-0BC0-42d9-9D7B-00554442F60F",
                          new HelpItem( @"About.htm","TOAD.chm","Additional page" )
                        );

            m_topics.Add( "E5303930-6F6E-4d11-93FC-71DFECEEE8BE",
                new HelpItem( @"About.htm","TOAD.chm","Different page" )
                );

            m_topics.Add( "16701094-2955-4385-B95A-963F815FF0FE",
                new HelpItem( @"About.htm","TOAD.chm","Identical page" )
                );

            m_topics.Add( "59F287AA-9854-48ee-A34D-32FF735917D8",
                new HelpItem( @"About.htm","TOAD.chm","Main page" )
                );

            m_topics.Add( "4D9005EA-D3CC-4d1f-BCE1-FD524AEC5F47",
                new HelpItem( @"About.htm","TOAD.chm","Missing page" )
                );

            m_topics.Add( "6A711BA3-ECEC-4ded-BC8F-D3CE9EC448B1",
                new HelpItem( @"About.htm","TOAD.chm","Sync1 page" )
                );

            m_topics.Add( "6690B147-A63C-473b-9F89-2467FF67156F",
                new HelpItem( @"About.htm","TOAD.chm","Sync2 page" )
                );


            m_topics.Add( "A6BD0310-E578-4dec-8683-3413C419F1B9",
                new HelpItem( @"About.htm","TOAD.chm","Comparision page" )
                );
            
            m_topics.Add( "288BDDE3-BD75-491c-8B23-81345185D6F9",
                new HelpItem( @"About.htm","TOAD.chm","General page" )
                );
            
            m_topics.Add( "04758257-76B1-4833-A5A5-5C5D3A1F89C3",
                new HelpItem( @"About.htm","TOAD.chm","Synch page" )
                );

            m_topics.Add( "CEA527E4-1E09-48ca-971D-8F5951BFADCD",
                new HelpItem( @"About.htm","TOAD.chm","Synch direction page" )
                );

            m_topics.Add( "8F3194B9-0F31-4763-9D15-31C2FB2B0DDE", 
                new HelpItem( @"About.htm","TOAD.chm","Synch finish page" )
                );

            m_topics.Add( "9911DC96-B5F7-4a1c-BE6F-A7C5F435DCAC", 
                new HelpItem( @"About.htm","TOAD.chm","Synch generation completed page" )
                );

            m_topics.Add( "DBE742AE-327A-44bc-B51B-D2B58401C2F3",
                new HelpItem( @"About.htm","TOAD.chm","Synch generation script page" )
                );			

            m_topics.Add( "82330321-C626-4db6-8D79-5AB63E20036C", 
                new HelpItem( @"About.htm","TOAD.chm","Synch script execution page" )
                );

            m_topics.Add( "DCD8FF3A-F9C6-466b-ACE6-EB06759FAAAC",
                new HelpItem( @"About.htm","TOAD.chm","Synch welcome page" )
                );

            m_topics.Add( "B0657B83-46F8-49c2-AAD3-4E687943D713",
                new HelpItem( @"About.htm","TOAD.chm","DataCompareMain" )
                );

            m_topics.Add( "6308677A-891B-4711-87DD-6903010C7C37",
                new HelpItem( @"About.htm","TOAD.chm","Choose Record Types" )
                );

            m_topics.Add( "A711E37F-1BAF-47eb-BE14-9B21A2CC8363",
                new HelpItem( @"About.htm","TOAD.chm","Choose Tables" )
                );

            m_topics.Add( "BE5A38ED-E527-499e-ACEC-56DA23756BCD",
                new HelpItem( @"About.htm","TOAD.chm","Complete" )
                );

            m_topics.Add( "2408F440-26BF-41ce-BD01-F05C60FDA8EC",
                new HelpItem( @"About.htm","TOAD.chm","Extract Schema" )
                );

            m_topics.Add( "1958ADBE-B155-43a9-B5B2-34DC710858A6",
                new HelpItem( @"About.htm","TOAD.chm","Fill Results" )
                );

            m_topics.Add( "5E49BBEE-733B-48be-8EA1-78276359CCC5",
                new HelpItem( @"About.htm","TOAD.chm","Register DB" )
                );

            m_topics.Add( "34544439-B76C-4d8e-89EA-A13ECAB19A50",
                new HelpItem( @"About.htm","TOAD.chm","Welcome" )
                );

            m_topics.Add( "495C0928-6A10-49b9-9752-38F85F9DBE61",
                new HelpItem( @"158","TS90.chm","Extract DDL" )
                );

        }


        /// <summary>
        /// Does nothing when no handler is attached; otherwise passes the item and the modal flag
        /// in HelpSystemEventArgs, with this object as sender.
        /// </summary>
        private void DoRaiseHelp( HelpItem help, bool isModal )
        {			
            if( OnHelp != null )
			{
				HelpSystemEventArgs e = new HelpSystemEventArgs( help );
                e.IsModal = isModal;
				OnHelp( this, e );
			}
        }

        /// <summary>
        /// Returns an empty string rather than throwing for a null or unregistered GUID, unlike
        /// ShowHelp.
        /// </summary>
        public string GetHTMLLinkbyGUID( string guid )
        {
            if( ( guid != null ) && ( m_topics.Contains( guid ) ) )
            {
                return ( (HelpItem) m_topics[ guid ] ).HTMLLink;
            }
            return string.Empty;
        }

        public string GetFileNameByGUID(string guid)
        {
            if ((guid != null) && (m_topics.Contains(guid)))
            {
                return ((HelpItem)m_topics[guid]).FileName;
            }
            return string.Empty;
        }



        /// <summary>
        /// Looks the item up here but raises the event through Instance, so only handlers on the
        /// shared instance receive it. A null GUID gives a message of the resource text alone.
        /// </summary>
        public void ShowHelp (string guid, bool isModal)
        {
            if( ( guid != null ) && ( m_topics.Contains( guid ) ) )
            {
                HelpItem item = (HelpItem) m_topics[ guid ];
                                
                Instance.DoRaiseHelp( item, isModal );
            }
            else
            {
                throw new Exception( guid + CommonData_HelpSystem_UnregisteredGUID );
            }
            
        }

        /// <summary>
        /// Returnes the IGUIDHelper search for the first found from active to near
        /// </summary>
        /// <param name="container">Container for search</param>
        /// <returns>IGUIDHelper if found else null</returns>
        public IGUIDHelper GetActiveControlGUID( System.Windows.Forms.Control container )
        {
            // The active child is searched through GetIGUIDControl, which recurses into that
            // child's own active and visible children, so the deepest match along the focus path
            // wins over the container itself.
            if( container is System.Windows.Forms.ContainerControl )
                if( ((System.Windows.Forms.ContainerControl)container).ActiveControl != null )
                {
                    IGUIDHelper iOut = GetIGUIDControl(((System.Windows.Forms.ContainerControl)container).ActiveControl);
                    if (iOut != null) return iOut;
                }

            // Reached only when the active branch found nothing; a container counts only if its
            // GUID is non-null.
            if ( ( container is IGUIDHelper ) )
                if ( ( ( IGUIDHelper ) container ).GUID != null )
                    return (IGUIDHelper)container;

            return null;
        }


        /// <summary>
        /// Returnes first found IGUIDHelper in container on the near disposition
        /// </summary>
        /// <param name="container">Container for search</param>
        /// <returns>IGUIDHelper if found else null</returns>

        public IGUIDHelper GetNearestControlGUID( System.Windows.Forms.Control container )
        {
            // Prefers the container itself before any child, the reverse of GetActiveControlGUID.
            if ( ( container is IGUIDHelper ) )
                if ( ( ( IGUIDHelper ) container ).GUID != null )
                    return ( IGUIDHelper ) container;

            IGUIDHelper ret = null;
            // Skips hidden children and returns the first visible child, in Controls order, whose
            // subtree yields a match, or null if none does.
            foreach( System.Windows.Forms.Control ctrl in container.Controls)
                if( ctrl.Visible )
                {
                    ret =GetIGUIDControl( ctrl);
                    if( ret != null) return ret;

                }
            return ret;
        }

        /// <summary>
        /// Both search methods call back into this one, so together they cover the whole visible
        /// subtree: the focus path first, then the nearest match by position.
        /// </summary>
        public IGUIDHelper GetIGUIDControl(System.Windows.Forms.Control container)
        {
            IGUIDHelper iOut = GetActiveControlGUID(container);
            if (iOut == null) iOut = GetNearestControlGUID(container);
            return iOut;
        } 

        /// <summary>
        /// Lets a derived class read or extend the table, for example from an override of
        /// FillTopics.
        /// </summary>
        protected System.Collections.Hashtable Topics
        {
            get{ return m_topics; }
        }

        /// <summary>
        /// Creates a base HelpSystem on the first read when none is stored, and returns the stored
        /// object on later reads.
        /// </summary>
        public static HelpSystem Instance
        {
            get
            {
                if( m_Instance == null )					
                {
                    m_Instance = new HelpSystem();
                }

                return m_Instance;
            }
        }

        public event HelpEventHandler OnHelp;
    }
}
