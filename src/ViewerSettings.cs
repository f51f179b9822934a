using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Security.Principal;

using GARRETRA.OCT.CubeUtilities;
using GARRETRA.OCT.UI.Shared;

using System.Reflection;

namespace GARRETRA.OCT.Web.Utilities
{
    /// <summary>
    /// Provides accessible properties of config settings
    /// </summary>
    public class ViewerSettings
    {
        private EsriSettings esriSettings  = new EsriSettings ();
        private DataSettings dataSettings  = new DataSettings ();
        private GraphSettings graphSettings  = new GraphSettings ();
        private BookmarkSettings bookmarkSettings  = new BookmarkSettings ();
        private PageHeaderSettings pageHeaderSettings  = new PageHeaderSettings ();
        private ArrayList servers = new ArrayList();
        /// <summary>
        /// Defaults to 10 history items when no history element is configured.
        /// </summary>
        private int historyMax = 10;

        /// <summary>
        /// Esri settings
        /// </summary>
        public EsriSettings Esri
        {
            get { return esriSettings; }
        }

        /// <summary>
        /// Data settings
        /// </summary>
        public DataSettings Data
        {
            get { return dataSettings; }
        }

        /// <summary>
        /// Graph settings
        /// </summary>
        public GraphSettings Graph
        {
            get { return graphSettings; }
        }

        /// <summary>
        /// Bookmark settings
        /// </summary>
        public BookmarkSettings Bookmark
        {
            get { return bookmarkSettings; }
        }

        /// <summary>
        /// Page header settings
        /// </summary>
        public PageHeaderSettings PageHeader
        {
            get { return pageHeaderSettings; }
        }


        /// <summary>
        /// ArrayList of configured servers
        /// </summary>
        public ArrayList Servers
        {
            get { return servers; }
        }


        /// <summary>
        /// Add a Server object
        /// </summary>
        /// <param name="server">ServerSettings to add</param>
        public void AddServer(ServerSettings server)
        {
            this.servers.Add(server);
        }

        /// <summary>
        /// Default server setting
        /// </summary>
        public ServerSettings DefaultServer
        {
            get
            {
                ServerSettings result = null;

                // The first server flagged default wins; if none is flagged, the first configured
                // server is used, and with none configured the result is null.
                foreach(ServerSettings ss in this.servers)
                {
                    if(ss.IsDefault)
                    {
                        result = ss;
                        break;
                    }
                }

                if(result == null && this.servers.Count > 0)
                {
                    result = this.servers[0] as ServerSettings;
                }

                return result;
            }
        }

        /// <summary>
        /// Maximum number of history items - values below 1 reset to the default of 10
        /// </summary>
        public int HistoryMax
        {
            get { return historyMax; }
            set 
            {
                // Zero and negative values fall back to the default of 10 rather than being
                // rejected.
                if (value < 1) historyMax = 10;
                else historyMax = value;
            }
        }

    }

    /// <summary>
    /// ESRI config setting class
    /// </summary>
    public class EsriSettings
    {
        private bool enabled = false;
        /// <summary>
        /// Relative path to ESRI images on server
        /// </summary>
        public string ImagePath = "\\Images";

        /// <summary>
        /// Enable esri settings
        /// </summary>
        public bool Enable
        {
            get
            {
                // Once disabled, the check always returns false until Enable is set to true again.
                if (!enabled) return false;

                // Check that the ESRI API can be loaded
                try
                {
                    // LoadWithPartialName returns null rather than throwing when the assembly is
                    // missing, which turns the setting off; a failed load throws.
                    enabled = Assembly.LoadWithPartialName("ESRI.ArcGIS.Server.WebControls") != null;
                }
                catch (TypeLoadException)
                {
                    // The failure is not reported anywhere; it only turns the setting off.
                    enabled = false;
                }
                catch (System.Exception)
                {
                    enabled = false;
                }
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }
    }

    /// <summary>
    /// Graph config setting class
    /// </summary>
    public class GraphSettings
    {
        private bool enable = true;
        private bool activex = true;
        private NameValueCollection otherAttributes = new NameValueCollection();
        private string codebase = "graph/sasgraph.exe";

        /// <summary>
        /// Enable graphing
        /// </summary>
        public bool Enable
        {
            get { return this.enable; }
            set { this.enable = value; }
        }

        /// <summary>
        /// Enable activex graphing
        /// </summary>
        public bool Activex
        {
            get { return this.activex; }
            set { this.activex = value; }
        }

        /// <summary>
        /// Activex codebase path for graphing
        /// </summary>
        public string Codebase
        {
            get { return this.codebase; }
            set { this.codebase = value; }
        }

        /// <summary>
        /// Add a other attribute key/value pair from the config file.
        /// This is provided so that newer version of the analyzer can add new 
        /// settings without breaking old versions.
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="value">Value of attribute</param>
        public void AddOtherAttributes(string name, string value)
        {
            // NameValueCollection keeps duplicate names, joining their values under one key.
            this.otherAttributes.Add(name, value);
        }
    }
	
    /// <summary>
    /// Bookmark config setting class
    /// </summary>
    public class BookmarkSettings
    {
        private int expireAfter = 60;
        private NameValueCollection otherAttributes = new NameValueCollection();

        /// <summary>
        /// Expire bookmarks after X number of days. Expire Bookmarks means delete after X number of days.
        /// Default is 60 days.
        /// A value of "0" or less resets the setting to the default.
        /// </summary>
        public int ExpireAfter
        {
            get { return this.expireAfter; }
            // Zero or negative values reset to the default of 60 days.
            set { if (value <= 0) this.expireAfter = 60; else this.expireAfter = value; }
        }

        /// <summary>
        /// Add a other attribute key/value pair from the config file.
        /// This is provided so that newer version of the analyzer can add new 
        /// settings without breaking old versions.
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="value">Value of attribute</param>
        public void AddOtherAttributes(string name, string value)
        {
            this.otherAttributes.Add(name, value);
        }
    }

    /// <summary>
    /// Element setting for <pageHeader></pageHeader>
    /// control/theme configuration
    /// </summary>
    public class PageHeaderSettings
    {
        private string title = "";
        private string bannerImageURL = "";
        private string logoImageURL = "";
        private string logoNavigateURL = "";
        private bool logoVisible = true;
        NameValueCollection otherAttributes = new NameValueCollection();

        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public string BannerImageURL
        {
            get { return this.bannerImageURL; }
            set { this.bannerImageURL = value; }
        }

        public string LogoImageURL
        {
            get { return this.logoImageURL; }
            set { this.logoImageURL = value; }
        }

        public string LogoNavigateURL
        {
            get { return this.logoNavigateURL; }
            set { this.logoNavigateURL = value; }
        }

        public bool LogoVisible
        {
            get { return this.logoVisible; }
            set { this.logoVisible = value; }
        }

        /// <summary>
        /// Add a other attribute key/value pair from the config file.
        /// This is provided so that newer version of the analyzer can add new 
        /// settings without breaking old versions.
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="value">Value of attribute</param>
        public void AddOtherAttributes(string name, string value)
        {
            this.otherAttributes.Add(name, value);
        }
    }
	
    /// <summary>
    /// Data config setting class
    /// </summary>
    public class DataSettings
    {
        /// <summary>
        /// Maximum size limit of the axis cache
        /// </summary>
        public const int AxisCacheMaxSizeMax     = 10000;
        /// <summary>
        /// Minimum size limit of the axis cache
        /// </summary>
        public const int AxisCacheMaxSizeMin     = 10;
        /// <summary>
        /// Default size limit of the axis cache
        /// </summary>
        public const int AxisCacheMaxSizeDefault = 1000;
        /// <summary>
        /// Default number of rows to read at a time from the server when filling the axis cache
        /// </summary>
        public const int AxisCacheNumRowsToReadDefault = 100;

        private int axisCacheMaxSize = AxisCacheMaxSizeDefault;
        /// <summary>
        /// Limit of how large the axis cache is allowed to grow
        /// </summary>
        public int AxisCacheMaxSize
        {
            get { return this.axisCacheMaxSize; }
            set 
            {
                // Clamps into 10 to 10000; for example, 5 becomes 10 and 20000 becomes 10000.
                if (value >= AxisCacheMaxSizeMin && value <= AxisCacheMaxSizeMax)
                {
                    this.axisCacheMaxSize = value;
                }
                else
                {
                    if (value > AxisCacheMaxSizeMax) 
                        this.axisCacheMaxSize = AxisCacheMaxSizeMax;
                    else //value < AxisCacheMaxSizeMin
                        this.axisCacheMaxSize = AxisCacheMaxSizeMin;
                }
                // Re-applies the current read size so it is clamped to the new maximum, half the
                // cache size; for example, a cache of 100 cuts a read size of 100 down to 50.
                this.AxisCacheNumRowsToRead = this.AxisCacheNumRowsToRead; // update to new max if needed
            }
        }

        /// <summary>
        /// We want to keep the Num Rows To Read less than half of the AxisCacheMaxSize
        ///  so we always have another half to scroll to before refreshing the cache.
        /// </summary>
        public int AxisCacheNumRowsToReadMax
        {
            // Integer division, so the maximum is floor(size/2); for example, a cache of 11 gives
            // 5.
            get { return (this.axisCacheMaxSize / 2); }
        }

        /// <summary>
        /// Minimum number of rows to read at a time when filling the axis cache
        /// </summary>
        public int AxisCacheNumRowsToReadMin = 5;

        private int axisCacheNumRowsToRead = AxisCacheNumRowsToReadDefault;
        /// <summary>
        /// Number of rows to read at a time when filling the axis cache
        /// </summary>
        public int AxisCacheNumRowsToRead
        {
            get { return this.axisCacheNumRowsToRead; }
            set 
            {
                // Clamped between the minimum and half the cache size; the minimum is never above
                // the maximum, since the cache size is at least 10.
                if (value >= this.AxisCacheNumRowsToReadMin && value <= this.AxisCacheNumRowsToReadMax)
                {
                    this.axisCacheNumRowsToRead = value;
                }
                else
                {
                    if (value > this.AxisCacheNumRowsToReadMax)
                        this.axisCacheNumRowsToRead = this.AxisCacheNumRowsToReadMax;
                    else // value < this.AxisCacheNumRowsToReadMin
                        this.axisCacheNumRowsToRead = this.AxisCacheNumRowsToReadMin;
                }
            }
        }

        /// <summary>
        /// Number of Rows Visible, used for calculating visible rows for the viewer.
        /// This setting is really conric, but not configurable. Technically,
        /// it depends on the browser the end-user is using though.
        /// </summary>
        public int NumRowsVisibleMax
        {
            get
            {
                // Half the cache, capped at 1000; for example, a cache of 10000 gives 1000 and a
                // cache of 300 gives 150.
                return Math.Min(AxisCacheMaxSizeDefault, this.axisCacheMaxSize/2);
            }
        }

        private uint maximumRowsDrillThruLimit = 2000;
        public uint MaximumRowsDrillThruLimit
        {
            get { return this.maximumRowsDrillThruLimit; }
            // The setter does no range check; only the config reader clamps the value to 1 through
            // 10000.
            set { this.maximumRowsDrillThruLimit = value; }
        }

        private NameValueCollection otherAttributes = new NameValueCollection();
        /// <summary>
        /// Add a other attribute key/value pair from the config file.
        /// This is provided so that newer version of the analyzer can add new 
        /// settings without breaking old versions.
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="value">Value of attribute</param>
        public void AddOtherAttributes(string name, string value)
        {
            this.otherAttributes.Add(name, value);
        }
    }

    /// <summary>
    /// Server configuration element.
    /// </summary>
    public class ServerSettings
    {
        private string name = null;
        private string description = null;
        private string provider = null;
        private string host = null;
        private string port = null;
        private string configString = null;
        private bool isDefault = false;
        //CR238494
        private bool credentialsRequired = true;
        private string userName = null;
        private string password = null;

        private NameValueCollection otherAttributes = new NameValueCollection();

        /// <summary>
        /// Server friendly name
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Server friendly description
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// OLAP provider
        /// </summary>
        public string Provider
        {
            get { return this.provider; }
            set { this.provider = value; }
        }

        /// <summary>
        /// OLAP server configuration string
        /// </summary>
        public string ConfigString
        {
            get { return this.configString; }
            set { this.configString = value; }
        }

        /// <summary>
        /// OLAP Sever Hostname
        /// </summary>
        public string Host
        {
            get { return this.host; }
            set { this.host = value; }
        }

        /// <summary>
        /// OLAP Server Port
        /// </summary>
        public string Port
        {
            get { return this.port; }
            set { this.port = value; }
        }

        /// <summary>
        /// Indicates if this server is the default server
        /// </summary>
        public bool IsDefault
        {
            get { return this.isDefault; }
            set { this.isDefault = value; }
        }

        /// <summary>
        /// CR238494
        /// Credentials are required to access this server
        /// </summary>
        public bool CredentialsRequired
        {
            get { return this.credentialsRequired; }
            set { this.credentialsRequired = value; }
        }

        /// <summary>
        /// UserName is used if the server account for WOA is different than 
        /// the user currently logged in to the webpage.
        /// </summary>
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        /// <summary>
        /// Password is used if the server account for WOA is different than 
        /// the user currently logged in to the webpage.
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        /// <summary>
        /// Add a other attribute key/value pair from the config file.
        /// This is provided so that newer version of the analyzer can add new 
        /// settings without breaking old versions.
        /// </summary>
        /// <param name="name">Attribute name</param>
        /// <param name="value">Value of attribute</param>
        public void AddOtherAttributes(string name, string value)
        {
            this.otherAttributes.Add(name, value);
        }
    }
}
