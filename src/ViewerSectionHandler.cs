/*
 * Reads the viewer's XML configuration section into a ViewerSettings object for the configuration
 * system. Create starts a fresh settings object, walks the section's child elements and hands each
 * known element to a matching Add method, which copies its attributes onto the matching part of
 * the shared _settings field; elements with other names are skipped. Each Add method takes
 * attributes off the node with RemoveNamedItem as it reads them, so the XML passed in is changed.
 * Any parse or conversion failure inside these methods surfaces from Create as a
 * ConfigurationException.
 */
using System;
using System.Configuration;
using System.Xml;

using GARRETRA.OCT.CubeUtilities;

namespace GARRETRA.OCT.Web.Utilities
{
    /// <summary>
    /// Configuration section handler that reads the viewer settings.
    /// </summary>
    public class ViewerSectionHandler : IConfigurationSectionHandler
    {
        //
        // nodenames and attributes for app.config sections
        //
        private const string DATA_NODENAME = "data";
        /// <summary>
        /// XML attribute names are case-sensitive, so RemoveNamedItem finds an attribute only when
        /// the config spells it exactly as these constants do.
        /// </summary>
        private const string DATA_AXISCACHEMAXSIZE = "axisCacheMaxSize";
        private const string DATA_AXISCACHENUMROWSTOREAD = "axisCacheNumRowsToRead";
        private const string DATA_MAXROWSDRILLTHRULIMIT = "maxRowsDrillThruLimit";

        private const string ESRI_NODENAME = "esri";
        private const string ESRI_ENABLE = "enable";
        private const string ESRI_IMGPATH = "imageFolder";

        private const string GRAPH_NODENAME = "graph";
        private const string GRAPH_ENABLE = "enable";
        private const string GRAPH_ACTIVEX = "activex";
        private const string GRAPH_CODEBASE = "codebase";

        private const string SERVER_NODENAME = "server";
        private const string SERVERS_NODENAME = "servers";
        
        private const string SERVER_NAME = "name";
        private const string SERVER_DESCRIPTION = "description";
        private const string SERVER_PROVIDER = "provider";
        private const string SERVER_CONFIGSTRING = "configString";
        private const string SERVER_HOST = "host";
        private const string SERVER_PORT = "port";
        private const string SERVER_DEFAULT = "default";
        private const string SERVER_CREDENTIALSREQUIRED = "credentialsRequired";
        private const string SERVER_USERNAME = "userName";
        private const string SERVER_PASSWORD = "password";

        private const string HISTORY_NODENAME = "history";
        private const string HISTORY_MAX = "max";

        private const string BOOKMARK_NODENAME = "bookmark";
        private const string BOOKMARK_EXPIRE_AFTER = "expireDaysAfterLastAccess";

        // Header settings
        private const string PAGEHEADER_NODENAME = "pageHeader";
        private const string PAGEHEADER_TITLE = "title";
        private const string PAGEHEADER_BANNERIMAGEURL = "bannerImageURL";
        private const string PAGEHEADER_LOGOIMAGEURL = "logoImageURL";
        private const string PAGEHEADER_LOGONAVIGATEURL = "logoNavigateURL";	
        private const string PAGEHEADER_LOGOVISIBLE = "logoVisible";	

        /// <summary>
        /// Shared by Create and every Add method; each Add writes into whatever object this holds,
        /// so Create must set it before dispatching.
        /// </summary>
        ViewerSettings _settings = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public ViewerSectionHandler()
        {
            // Only holds defaults until Create replaces it with a fresh object.
            this._settings  = new ViewerSettings ();
        }

        /// <summary>
        /// Process configuration section
        /// </summary>
        /// <param name="parent">Parent configuration settings</param>
        /// <param name="configContext">Internal context for configuration</param>
        /// <param name="section">XmlNode that represents the configuration section</param>
        /// <returns>Settings instance containing the configuration settings</returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            try
            {
                // The host calls Create once for each page path, on the same handler.
                this._settings = new ViewerSettings ();

                // If config file was not found, just return defaults
                if (section == null) return this._settings;

                // construct element tree
                foreach(XmlNode nd in section.ChildNodes)
                {
                    // Every case label is a string literal and so interned, and a node name equal
                    // to one returns that same literal; any other name, such as "#comment" or
                    // "#whitespace", matches no case and the node is ignored.
                    switch(string.IsInterned(nd.Name))
                    {
                        // Several servers elements may appear; each call appends to the same
                        // Servers list.
                        case SERVERS_NODENAME:
                            AddServers(nd);
                            break;

                        case ESRI_NODENAME:
                            AddEsri(nd);
                            break;

                        case GRAPH_NODENAME:
                            AddGraph(nd);
                            break;

                        case DATA_NODENAME:
                            AddData (nd);
                            break;

                        case HISTORY_NODENAME:
                            AddHistory (nd);
                            break;

                        case BOOKMARK_NODENAME:
                            AddBookmark (nd);
                            break;

                        case PAGEHEADER_NODENAME:
                            AddPageHeader (nd);
                            break;
                    }
                }

                // When no known element appears, the object holds only the constructor defaults,
                // e.g. HistoryMax 10 and a bookmark expiry of 60 days.
                return this._settings;
            }
            catch(Exception e)
            {
                // Wraps any failure from the Add methods, e.g. the FormatException that
                // Convert.ToBoolean throws for "yes", with the section node attached.
                throw new ConfigurationException("error loading config file", e, section);
            }
        }

        private void AddGraph (XmlNode graphnode)
        {
            XmlNode attr;
            XmlAttributeCollection atts = graphnode.Attributes;
            attr = atts.RemoveNamedItem(GRAPH_ENABLE);
            if(attr != null)
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case; other text
                // throws and aborts the whole section through Create's catch.
                this._settings.Graph.Enable = Convert.ToBoolean(attr.Value);
            }
            attr = atts.RemoveNamedItem(GRAPH_ACTIVEX);
            if(attr != null)
            {
                this._settings.Graph.Activex  = Convert.ToBoolean(attr.Value);
            }
            attr = atts.RemoveNamedItem(GRAPH_CODEBASE);
            if(attr != null)
            {
                // Stored as given; when the attribute is absent the default "graph/sasgraph.exe"
                // stays.
                this._settings.Graph.Codebase = attr.Value;
            }
        }

        private void AddEsri (XmlNode esriNode)
        {
            XmlNode attr;
            XmlAttributeCollection atts = esriNode.Attributes;
            attr = atts.RemoveNamedItem(ESRI_ENABLE);
            if(attr != null)
            {
                // Storing true only records the setting; the Enable getter still returns false
                // when the ESRI web-controls assembly cannot be loaded.
                this._settings.Esri.Enable = Convert.ToBoolean(attr.Value);
            }
		
            attr = atts.RemoveNamedItem(ESRI_IMGPATH);
            if(attr != null)
            {
                this._settings.Esri.ImagePath = attr.Value;
            }
        }

        private void AddData (XmlNode datanode)
        {
            XmlNode attr;
            XmlAttributeCollection atts = datanode.Attributes;
            // The max size is read before rows-to-read, and its setter clamps to 10..10000 and
            // reclamps rows-to-read to at most half of it. The order matters: with
            // axisCacheMaxSize="10000" and axisCacheNumRowsToRead="800", rows stays 800; read the
            // other way round, 800 would first be capped at 500, half the default 1000, and stay
            // 500.
            attr = atts.RemoveNamedItem(DATA_AXISCACHEMAXSIZE);
            if(attr != null)
            {
                // Convert.ToInt32 throws on non-numeric text, which reaches Create's catch; a
                // missing attribute leaves the default of 1000.
                this._settings.Data.AxisCacheMaxSize = Convert.ToInt32(attr.Value);
            }
            attr = atts.RemoveNamedItem(DATA_AXISCACHENUMROWSTOREAD);
            if(attr != null)
            {
                this._settings.Data.AxisCacheNumRowsToRead = Convert.ToInt32(attr.Value);
            }
            attr = atts.RemoveNamedItem(DATA_MAXROWSDRILLTHRULIMIT);
            if(attr != null)
            {// set drill thru max to value 1 - 10000, default to 2000 if not existing
                // Bad values here never reach Create's catch: "0" gives 2000, "50000" gives 10000,
                // and "-5" (OverflowException) or "abc" (FormatException) are caught locally and
                // also give 2000.
                try
                {
                    uint numTmp = System.Convert.ToUInt32(attr.Value);
                    if (numTmp >= 1 && numTmp <= 10000)
                        this._settings.Data.MaximumRowsDrillThruLimit = numTmp;
                    else if (numTmp < 1)
                        this._settings.Data.MaximumRowsDrillThruLimit = 2000;
                    else if (numTmp > 10000)
                        this._settings.Data.MaximumRowsDrillThruLimit = 10000;
                } 
                catch (Exception)
                {
                    this._settings.Data.MaximumRowsDrillThruLimit = 2000; 
                }
            }
        }

        private void AddHistory (XmlNode historyNode)
        {
            XmlAttributeCollection atts = historyNode.Attributes;
            XmlNode attr = atts.RemoveNamedItem(HISTORY_MAX);
            if(attr != null)
            {
                // Int32.Parse throws on empty or non-numeric text; the HistoryMax setter turns 0
                // or any negative into 10.
                this._settings.HistoryMax = Int32.Parse(attr.Value);
            }
        }
        
        private void AddBookmark (XmlNode bookmarkNode)
        {
            XmlAttributeCollection atts = bookmarkNode.Attributes;
            XmlNode attr = atts.RemoveNamedItem(BOOKMARK_EXPIRE_AFTER);
            if(attr != null)
            {
                // The ExpireAfter setter maps 0 or less to the default of 60 days, so "0" cannot
                // turn expiry off.
                this._settings.Bookmark.ExpireAfter = Int32.Parse(attr.Value);
            }
        }

        private void AddPageHeader (XmlNode pageHeaderNode)
        {
            XmlAttributeCollection atts = pageHeaderNode.Attributes;
            XmlNode attr = atts.RemoveNamedItem(PAGEHEADER_TITLE);
            if(attr != null)
            {
                // Header strings and URLs are stored exactly as written, without checks; absent
                // ones stay empty strings.
                this._settings.PageHeader.Title = attr.Value;
            }		
            attr = atts.RemoveNamedItem(PAGEHEADER_BANNERIMAGEURL);
            if(attr != null)
            {
                this._settings.PageHeader.BannerImageURL = attr.Value;
            }		
            attr = atts.RemoveNamedItem(PAGEHEADER_LOGOIMAGEURL);
            if(attr != null)
            {
                this._settings.PageHeader.LogoImageURL = attr.Value;
            }
            attr = atts.RemoveNamedItem(PAGEHEADER_LOGONAVIGATEURL);
            if(attr != null)
            {
                this._settings.PageHeader.LogoNavigateURL = attr.Value;
            }	
            attr = atts.RemoveNamedItem(PAGEHEADER_LOGOVISIBLE);
            if(attr != null)
            {
                // When the attribute is absent the logo stays visible, as the default is true.
                this._settings.PageHeader.LogoVisible  = Convert.ToBoolean(attr.Value);
            }
        }
		
        private void AddServers (XmlNode serversnode)
        {
            XmlNode attr;
            XmlAttributeCollection atts = serversnode.Attributes;

            // Only child elements named "server" are used; any other child node is skipped. Each
            // becomes one ServerSettings appended in document order, which DefaultServer relies on
            // when no entry sets default to true.
            foreach(XmlNode servernode in serversnode.ChildNodes)
            {
                if( servernode.Name == SERVER_NODENAME )
                {
                    ServerSettings ss = new ServerSettings();
                
                    atts = servernode.Attributes;
                    attr = atts.RemoveNamedItem(SERVER_NAME);
                    if(attr != null)
                    {
                        ss.Name = attr.Value;
                    }

                    attr = atts.RemoveNamedItem(SERVER_DESCRIPTION);
                    if(attr != null)
                    {
                        ss.Description = attr.Value;
                    }

                    attr = atts.RemoveNamedItem(SERVER_PROVIDER);
                    if(attr != null)
                    {
                        ss.Provider = attr.Value;
                    }

                    attr = atts.RemoveNamedItem(SERVER_CONFIGSTRING);
                    if(attr != null)
                    {
                        ss.ConfigString = attr.Value;
                    }

                    attr = atts.RemoveNamedItem(SERVER_HOST);
                    if(attr != null)
                    {
                        ss.Host = attr.Value;
                    }

                    attr = atts.RemoveNamedItem(SERVER_PORT);
                    if(attr != null)
                    {
                        // Port is kept as text, with no numeric check.
                        ss.Port = attr.Value;
                    }

                    attr = atts.RemoveNamedItem(SERVER_DEFAULT);
                    if(attr != null)
                    {
                        // More than one server may set this; DefaultServer returns the first such
                        // entry in list order.
                        ss.IsDefault = Convert.ToBoolean(attr.Value);
                    }

                    attr = atts.RemoveNamedItem(SERVER_CREDENTIALSREQUIRED);
                    if(attr != null)
                    {
                        ss.CredentialsRequired = Convert.ToBoolean(attr.Value);
                    }

                    attr = atts.RemoveNamedItem(SERVER_USERNAME);
                    if(attr != null)
                    {
                        ss.UserName = attr.Value;
                    }

                    attr = atts.RemoveNamedItem(SERVER_PASSWORD);
                    if(attr != null)
                    {
                        ss.Password = attr.Value;
                    }

                    // Currently unsupported attributes
                    for(int i=0; i<atts.Count; ++i)
                    {
                        // Each known attribute was removed above, so only unrecognised ones remain
                        // here and each is kept as a name/value pair; e.g. an attribute
                        // timeout="30" would be stored this way rather than dropped.
                        ss.AddOtherAttributes(atts.Item(i).Name, atts.Item(i).Value);
                    }

                    // Appended even when no attributes were given, leaving every field of that
                    // entry at its default.
                    this._settings.Servers.Add(ss);
                }
            }

            // Reduce the size of the array to the number actually added.
            this._settings.Servers.TrimToSize();
        }
    }
}
