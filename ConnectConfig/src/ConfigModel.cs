/*
 * Holds an editable configuration as an in-memory tree and reports every change to an optional
 * IConfigNotify so a view can mirror it. Section objects hang off a single ConfigRoot and are
 * created lazily by their Get methods. Named items (providers, captures, transformers, profiles)
 * live in dictionaries keyed by ItemName. Other repeated items (includes, copy directories, HTTP
 * get files, managed processes, environment variables) live in lists, and each group sits under a
 * container node that is created on first add and dropped when its last child is removed. LoadFile
 * and SaveFile wrap ReadXml and WriteXml in a Config element, and SaveFile also rotates
 * timestamped backups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Xml;
using System.IO;
using System.IO.Compression;

using static ConnectConfig.ConfigModelProviders;
using static ConnectConfig.ConfigModelCapture;
using static ConnectConfig.ConfigModelTransformer;


namespace ConnectConfig
{
    public partial class ConfigModel
    {
        /// <summary>
        /// Public constant naming TLS 1.3 as the default minimum TLS version.
        /// </summary>
        public const EMinimumTLSVersion c_DefaultMinimumTLSVersion = EMinimumTLSVersion.TLS_1_3;
        /// <summary>
        /// Pre-incremented by AddInclude, so the first user-added include is numbered 1; neither
        /// Clear nor Remove resets it.
        /// </summary>
        private int m_nextIncNum = 0;       // initial value
        /// <summary>
        /// Pre-incremented by AddCopyDirectory for default names; never reset within this class.
        /// </summary>
        private int m_nextCopyDirNum = 0;   // initial value
        /// <summary>
        /// Pre-incremented by AddHTTPGetFiles for default names; never reset within this class.
        /// </summary>
        private int m_nextHTTPGetFilesNum = 0; // initial value
        /// <summary>
        /// Pre-incremented by both AddManagedProcess and AddEnvVar when they build default names.
        /// </summary>
        private int m_nextManagedProcessNum = 0; // initial value
        /// <summary>
        /// May be null; most notifications go through the Notify wrappers, which skip the call when
        /// it is null.
        /// </summary>
        private IConfigNotify m_notify = null;
        /// <summary>
        /// Stored only so GetControl can hand it back; the model itself does not use it.
        /// </summary>
        private Control m_control = null;
        /// <summary>
        /// Set by LoadFile, SaveFile and SetFilename; Clear leaves it unchanged.
        /// </summary>
        private string m_filename = null;

        /// <summary>
        /// Top of the tree and the parent reported for every section object; Clear replaces it with
        /// a fresh instance.
        /// </summary>
        private ConfigRoot  m_configRoot = null;
        /// <summary>
        /// Each section field stays null until its Get method first runs, and goes back to null on
        /// Remove or Clear.
        /// </summary>
        private Logging     m_logging = null;
        private Auditing    m_auditing = null;
        private Licence     m_licence = null;
        private SupportInfo m_supportInfo = null;
        private CacheConfig m_cacheConfig = null;
        private ExcelConfig m_excelConfig = null;
        private CacheHost   m_cacheHost = null;
        private DataCollector   m_DataCollector = null;
        private FIXConnector    m_FIXConnector = null;
        private TREPConnector   m_TREPConnector = null;
        private WSConnector     m_WSConnector = null;
        private WSJConnector    m_WSJConnector = null;
        /// <summary>
        /// Like the sections above, this is created lazily and nulled by Remove or Clear.
        /// </summary>
        private DefaultProviders m_defaultProviders = null;
        /// <summary>
        /// Container nodes for item groups; Remove sets each one back to null when its group
        /// becomes empty.
        /// </summary>
        private Providers   m_providers = null;
        private Captures    m_captures = null;
        private Transformers m_transformers = null;
        private Profiles    m_profiles = null;
        private CopyDirectories m_copyDirectories = null;
        private HTTPGetFilesCtr m_httpGetFilesCtr = null;
        private ManagedProcesses m_managedProcesses = null;
        private Environment m_environment = null;
        private Includes    m_includes = null;

        // Lists/dictionaries of model objects
        private Dictionary<string, Provider>        m_providerDict = new Dictionary<string, Provider>();
        /// <summary>
        /// Each keyed dictionary enforces unique ItemName values, and AddCapture, AddTransformer
        /// and RenameItem rely on that.
        /// </summary>
        private Dictionary<string, Capture>         m_captureDict = new Dictionary<string, Capture>();
        private Dictionary<string, Transformer>     m_transformerDict = new Dictionary<string, Transformer>();
        /// <summary>
        /// Prototype lists filled once by the registration callbacks in the constructor; Clear does
        /// not empty them.
        /// </summary>
        private List<CnctComponent>                 m_providerTypes = new List<CnctComponent>();
        private List<CnctComponent>                 m_captureTypes = new List<CnctComponent>();
        private List<CnctComponent>                 m_transformerTypes = new List<CnctComponent>();
        /// <summary>
        /// Lists match entries by reference, so several entries may share a file or name.
        /// </summary>
        private List<Include>                       m_includeList = new List<Include>();
        private List<CopyDirectory>                 m_copyDirectoryList = new List<CopyDirectory>();
        private List<HTTPGetFiles>                  m_httpGetFilesList = new List<HTTPGetFiles>();
        private List<ManagedProcess>                m_managedProcessList = new List<ManagedProcess>();
        private List<EnvVar>                        m_envVarList = new List<EnvVar>();
        /// <summary>
        /// Keyed by ItemName; MakeUniqueProfileName reads it to avoid collisions.
        /// </summary>
        private Dictionary<string, Profile>         m_profileDict = new Dictionary<string, Profile>();


        /// <summary>
        /// Both arguments are optional; without a notifier the model still works as long as only
        /// the null-checked notification paths are used.
        /// </summary>
        public ConfigModel(IConfigNotify notify = null, Control control = null)
        {
            m_notify = notify;
            m_control = control;

            m_configRoot = new ConfigRoot();
            // The root is reported with a null parent, which marks it as the top of the tree.
            NotifyAdded(m_configRoot, null);
            
            // Register for available providers, captures and transformers
            ConfigModelProviders.RegisterProviders(RegisterProvider);
            // Each static registration call receives a private callback and hands it prototype
            // instances, which fill the type lists used by the Create methods.
            ConfigModelCapture.RegisterCapture(RegisterCapture);
            ConfigModelTransformer.RegisterTransformer(RegisterTransformer);
        }

        /// <summary>
        /// Forwards an addition to the notifier, or does nothing when there is none.
        /// </summary>
        internal void NotifyAdded(TreeEntry entry, TreeEntry parent)
        {
            if (m_notify != null)
            {
                m_notify.OnItemAdded(entry, parent);
            }
        }

        /// <summary>
        /// Forwards a rename to the notifier, or does nothing when there is none.
        /// </summary>
        internal void NotifyRenamed(TreeEntry entry)
        {
            if (m_notify != null)
            {
                m_notify.OnItemRenamed(entry);
            }
        }

        /// <summary>
        /// Used only by Remove, once for the child and again for an emptied container.
        /// </summary>
        private void NotifyRemoved(TreeEntry entry, TreeEntry parentEntry)
        {
            if (m_notify != null)
            {
                m_notify.OnItemRemoved(entry, parentEntry);
            }
        }


        /// <summary>
        /// Returns the Control given to the constructor, possibly null.
        /// </summary>
        public Control GetControl()
        {
            return m_control;
        }

        /// <summary>
        /// Get-or-create: userAdded matters only on the call that creates the object, when it
        /// applies new-item defaults. Later calls return the existing object untouched whatever the
        /// flag. Creation is reported under the root.
        /// </summary>
        public Logging GetLogging(bool userAdded)
        {
            if (m_logging == null)
            {
                m_logging = new Logging();
                if (userAdded)
                {
                    m_logging.SetNewItemDefaults();
                }
                NotifyAdded(m_logging, m_configRoot);
            }

            return m_logging;
        }

        /// <summary>
        /// Same get-or-create pattern as GetLogging.
        /// </summary>
        public Licence GetLicence(bool userAdded)
        {
            if (m_licence == null)
            {
                m_licence = new Licence();      // no parent or child entries
                if (userAdded)
                {
                    m_licence.SetNewItemDefaults();
                }
                NotifyAdded(m_licence, m_configRoot);
            }

            return m_licence;
        }

        /// <summary>
        /// Same get-or-create pattern; defaults are applied only on the creating call and only when
        /// userAdded is true.
        /// </summary>
        public Auditing GetAuditing(bool userAdded)
        {
            if (m_auditing == null)
            {
                m_auditing = new Auditing();
                if (userAdded)
                {
                    m_auditing.SetNewItemDefaults();
                }
                NotifyAdded(m_auditing, m_configRoot);
            }

            return m_auditing;
        }

        /// <summary>
        /// Same get-or-create pattern, reported under the root.
        /// </summary>
        public SupportInfo GetSupportInfo(bool userAdded)
        {
            if (m_supportInfo == null)
            {
                m_supportInfo = new SupportInfo();      // no parent or child entries
                if (userAdded)
                {
                    m_supportInfo.SetNewItemDefaults();
                }
                NotifyAdded(m_supportInfo, m_configRoot);
            }

            return m_supportInfo;
        }

        /// <summary>
        /// Same get-or-create pattern, reported under the root.
        /// </summary>
        public CacheConfig GetCacheConfig(bool userAdded)
        {
            if (m_cacheConfig == null)
            {
                m_cacheConfig = new CacheConfig();      // no parent or child entries
                if (userAdded)
                {
                    m_cacheConfig.SetNewItemDefaults();
                }
                NotifyAdded(m_cacheConfig, m_configRoot);
            }

            return m_cacheConfig;
        }

        /// <summary>
        /// Same get-or-create pattern, reported under the root.
        /// </summary>
        public ExcelConfig GetExcelConfig(bool userAdded)
        {
            if (m_excelConfig == null)
            {
                m_excelConfig = new ExcelConfig();      // no parent or child entries
                if (userAdded)
                {
                    m_excelConfig.SetNewItemDefaults();
                }
                NotifyAdded(m_excelConfig, m_configRoot);
            }

            return m_excelConfig;
        }

        /// <summary>
        /// SetConfigModel runs before SetNewItemDefaults, so the host already refers to this model
        /// when its defaults are applied.
        /// </summary>
        public CacheHost GetCacheHost(bool userAdded)
        {
            if (m_cacheHost == null)
            {
                m_cacheHost = new CacheHost();
                m_cacheHost.SetConfigModel(this);
                if (userAdded)
                {
                    m_cacheHost.SetNewItemDefaults();
                }
                NotifyAdded(m_cacheHost, m_configRoot);
            }

            return m_cacheHost;
        }

        public CacheHostDataFlow GetCacheHostDataFlow(bool userAdded)
        {
            // Passing false means a host created here gets no new-item defaults; userAdded is
            // forwarded only to the data-flow getter.
            GetCacheHost(false);
            return m_cacheHost.GetDataFlow(userAdded);
        }

        /// <summary>
        /// The model is passed through the constructor here instead of SetConfigModel, and the
        /// addition is sent straight to m_notify.
        /// </summary>
        public DataCollector GetDataCollector(bool userAdded)
        {
            if (m_DataCollector == null)
            {
                m_DataCollector = new DataCollector(this);
                if (userAdded)
                {
                    m_DataCollector.SetNewItemDefaults();
                }
                m_notify.OnItemAdded(m_DataCollector, m_configRoot);
            }

            return m_DataCollector;
        }

        /// <summary>
        /// Same pattern as GetDataCollector: the model goes in through the constructor and m_notify
        /// is called directly.
        /// </summary>
        public FIXConnector GetFIXConnector(bool userAdded)
        {
            if (m_FIXConnector == null)
            {
                m_FIXConnector = new FIXConnector(this);
                if (userAdded)
                {
                    m_FIXConnector.SetNewItemDefaults();
                }
                m_notify.OnItemAdded(m_FIXConnector, m_configRoot);
            }

            return m_FIXConnector;
        }

        /// <summary>
        /// Gets its model through SetConfigModel before defaults are applied; the addition is sent
        /// straight to m_notify.
        /// </summary>
        public TREPConnector GetTREPConnector(bool userAdded)
        {
            if (m_TREPConnector == null)
            {
                m_TREPConnector = new TREPConnector();
                m_TREPConnector.SetConfigModel(this);
                if (userAdded)
                {
                    m_TREPConnector.SetNewItemDefaults();
                }
                m_notify.OnItemAdded(m_TREPConnector, m_configRoot);
            }

            return m_TREPConnector;
        }
      
        /// <summary>
        /// Same sequence as GetTREPConnector.
        /// </summary>
        public WSConnector GetWSConnector(bool userAdded)
        {
            if (m_WSConnector == null)
            {
                m_WSConnector = new WSConnector();
                m_WSConnector.SetConfigModel(this);
                if (userAdded)
                {
                    m_WSConnector.SetNewItemDefaults();
                }
                m_notify.OnItemAdded(m_WSConnector, m_configRoot);
            }

            return m_WSConnector;
        }

        /// <summary>
        /// Same sequence as GetTREPConnector.
        /// </summary>
        public WSJConnector GetWSJConnector(bool userAdded)
        {
            if (m_WSJConnector == null)
            {
                m_WSJConnector = new WSJConnector();
                m_WSJConnector.SetConfigModel(this);
                if (userAdded)
                {
                    m_WSJConnector.SetNewItemDefaults();
                }
                m_notify.OnItemAdded(m_WSJConnector, m_configRoot);
            }

            return m_WSJConnector;
        }

        /// <summary>
        /// Same get-or-create pattern as the simple sections, reported under the root.
        /// </summary>
        public DefaultProviders GetDefaultProviders(bool userAdded)
        {
            if (m_defaultProviders == null)
            {
                m_defaultProviders = new DefaultProviders();
                if (userAdded)
                {
                    m_defaultProviders.SetNewItemDefaults();
                }
                NotifyAdded(m_defaultProviders, m_configRoot);
            }

            return m_defaultProviders;
        }

        /// <summary>
        /// Takes no userAdded flag; the container never receives new-item defaults.
        /// </summary>
        public Profiles GetProfiles()
        {
            if (m_profiles == null)
            {
                m_profiles = new Profiles(this);
                NotifyAdded(m_profiles, m_configRoot);
            }
            return m_profiles;
        }

        /// <summary>
        /// Container for includes, created on first need and reported under the root.
        /// </summary>
        public Includes GetIncludes()
        {
            if (m_includes == null)
            {
                m_includes = new Includes();
                NotifyAdded(m_includes, m_configRoot);
            }
            return m_includes;
        }

        /// <summary>
        /// AsReadOnly wraps the live list, so later adds and removes show through the returned
        /// view.
        /// </summary>
        public ReadOnlyCollection<Include> GetAllInclude()
        {
            return m_includeList.AsReadOnly();
        }

        /// <summary>
        /// Linear search that returns the first include whose File equals fileName, or null when
        /// none matches.
        /// </summary>
        public Include GetInclude(string fileName)
        {
            return m_includeList.Find(
                delegate (Include i)
                {
                    return i.File == fileName;
                });
        }

        /// <summary>
        /// Add an include object to the model.
        /// </summary>
        /// <param name="userAdded">true if the item was added by the user (e.g. via the GUI).
        /// If this is true the default values are applied.</param>
        /// <returns>A new Include object</returns>
        public Include AddInclude(bool userAdded = false)
        {
            // Ensures the container exists so NotifyAdded below has a non-null parent.
            GetIncludes();
            Include incl = new Include(this);

            if (userAdded)
            {
                // Example: the first user-added include becomes "file_to_include1.xml" and the
                // next "file_to_include2.xml"; the name is not checked against existing includes.
                incl.File = "file_to_include" + (++m_nextIncNum).ToString() + ".xml";
                incl.SetNewItemDefaults();
            }
            // The view is told before the list changes; both happen unconditionally once the
            // object is built.
            NotifyAdded(incl, m_includes);
            m_includeList.Add(incl);
            return incl;
        }

        public CopyDirectories GetCopyDirectories()
        {
            if (m_copyDirectories == null)
            {
                m_copyDirectories = new CopyDirectories(this);
                NotifyAdded(m_copyDirectories, m_configRoot);
            }
            return m_copyDirectories;
        }

        public HTTPGetFilesCtr GetHTTPGetFilesCtr()
        {
            if (m_httpGetFilesCtr == null)
            {
                m_httpGetFilesCtr = new HTTPGetFilesCtr(this);
                NotifyAdded(m_httpGetFilesCtr, m_configRoot);
            }
            return m_httpGetFilesCtr;
        }

        public ManagedProcesses GetManagedProcesses()
        {
            if (m_managedProcesses == null)
            {
                m_managedProcesses = new ManagedProcesses(this);
                NotifyAdded(m_managedProcesses, m_configRoot);
            }
            return m_managedProcesses;
        }

        public Environment GetEnvironment()
        {
            if (m_environment == null)
            {
                m_environment = new Environment(this);
                NotifyAdded(m_environment, m_configRoot);
            }
            return m_environment;
        }

        /// <summary>
        /// Add a CopyDirectory object to the model.
        /// </summary>
        /// <param name="userAdded">true if the item was added by the user (e.g. via the GUI).
        /// If this is true the default values are applied.</param>
        /// <returns>A new CopyDirectory object</returns>
        public CopyDirectory AddCopyDirectory(bool userAdded)
        {
            // Creates the container on first use so the new entry has a parent to report.
            GetCopyDirectories();
            CopyDirectory cd = new CopyDirectory(this);

            if (userAdded)
            {
                // Example: the first user-added entry is named "copy_directory1"; loaded entries
                // get no name here.
                cd.Name = "copy_directory" + (++m_nextCopyDirNum).ToString();
                cd.SetNewItemDefaults();
            }
            NotifyAdded(cd, m_copyDirectories);
            m_copyDirectoryList.Add(cd);
            return cd;
        }

        /// <summary>
        /// Add a HTTPGetFiles object to the model.
        /// </summary>
        /// <param name="userAdded">true if the item was added by the user (e.g. via the GUI).
        /// If this is true the default values are applied.</param>
        /// <returns>A new HTTPGetFiles object</returns>
        public HTTPGetFiles AddHTTPGetFiles(bool userAdded)
        {
            // Creates the container on first use so the new entry has a parent to report.
            GetHTTPGetFilesCtr();
            HTTPGetFiles f = new HTTPGetFiles(this);

            if (userAdded)
            {
                // Example: the first user-added entry is named "http_get_files1".
                f.Name = "http_get_files" + (++m_nextHTTPGetFilesNum).ToString();
                f.SetNewItemDefaults();
            }
            NotifyAdded(f, m_httpGetFilesCtr);
            m_httpGetFilesList.Add(f);
            return f;
        }

        /// <summary>
        /// Add a ManagedProcess object to the model.
        /// </summary>
        /// <param name="userAdded">true if the item was added by the user (e.g. via the GUI).
        /// If this is true the default values are applied.</param>
        /// <returns>A new ManagedProcess object</returns>
        public ManagedProcess AddManagedProcess(bool userAdded)
        {
            // Creates the container on first use so the new entry has a parent to report.
            GetManagedProcesses();
            ManagedProcess mp = new ManagedProcess(this);

            if (userAdded)
            {
                // Example: the first user-added process is named "managed_process1".
                mp.Name = "managed_process" + (++m_nextManagedProcessNum).ToString();
                mp.SetNewItemDefaults();
            }
            NotifyAdded(mp, m_managedProcesses);
            m_managedProcessList.Add(mp);
            return mp;
        }

        /// <summary>
        /// Add a EnvVar object to the model.
        /// </summary>
        /// <param name="userAdded">true if the item was added by the user (e.g. via the GUI).
        /// If this is true the default values are applied.</param>
        /// <returns>A new EnvVar object</returns>
        public EnvVar AddEnvVar(bool userAdded)
        {
            // Creates the Environment container on first use so the new variable has a parent to
            // report.
            GetEnvironment();
            EnvVar ev = new EnvVar(this);

            if (userAdded)
            {
                // This draws from the managed-process counter, so after one user-added managed
                // process the first user-added variable is named "env_var2".
                ev.Name = "env_var" + (++m_nextManagedProcessNum).ToString();
                ev.SetNewItemDefaults();
            }
            NotifyAdded(ev, m_environment);
            m_envVarList.Add(ev);
            return ev;
        }

        /// <summary>
        /// Add a Profile object to the model.
        /// </summary>
        /// <param name="userAdded">true if the item was added by the user (e.g. via the GUI).
        /// If this is true the default values are applied.</param>
        /// <returns>A new Profile object</returns>
        public Profile AddProfile(bool userAdded)
        {
            // The name is chosen before construction because Profile takes it in its constructor,
            // and the dictionary key is read back from ItemName.
            GetProfiles();
            Profile p = new Profile(MakeUniqueProfileName(), this);

            if (userAdded)
            {
                p.SetNewItemDefaults();
            }
            NotifyAdded(p, m_profiles);
            // Dictionary.Add throws on a duplicate key, which MakeUniqueProfileName avoids for the
            // generated name.
            m_profileDict.Add(p.ItemName, p);
            return p;
        }

        /// <summary>
        /// Tries "Profile1", "Profile2" and so on, returning the first unused name. Example: with
        /// Profile1 and Profile3 present it returns "Profile2", so gaps are refilled.
        /// </summary>
        private string MakeUniqueProfileName()
        {
            int ix = 0;
            string name;
            do
            {
                ix++;
                name = "Profile" + ix.ToString();
            } while (m_profileDict.ContainsKey(name));


            return name;
        }

        /// <summary>
        /// Returns the live prototype list itself, so a caller that changes it also changes what
        /// CreateProvider can find.
        /// </summary>
        public List<CnctComponent> GetAvailableProviders()
        {
            return m_providerTypes;
        }

        /// <summary>
        /// Returns the live capture prototype list.
        /// </summary>
        public List<CnctComponent> GetAvailableCaptures()
        {
            return m_captureTypes;
        }

        /// <summary>
        /// Returns the live transformer prototype list.
        /// </summary>
        public List<CnctComponent> GetAvailableTransformers()
        {
            return m_transformerTypes;
        }

        public ReadOnlyCollection<Provider> GetConfiguredProviders()
        {
            // Builds a fresh list snapshot in dictionary enumeration order, so later model changes
            // do not affect it.
            return m_providerDict.Values.ToList<Provider>().AsReadOnly();
        }

        /// <summary>
        /// Lazily creates the provider container and reports it under the root.
        /// </summary>
        public Providers GetProviders()
        {
            if (m_providers == null)
            {
                m_providers = new Providers(this);
                NotifyAdded(m_providers, m_configRoot);
            }

            return m_providers;
        }

        public Captures GetCaptures()
        {
            if (m_captures == null)
            {
                m_captures = new Captures(this);
                NotifyAdded(m_captures, m_configRoot);
            }

            return m_captures;
        }

        public Transformers GetTransformers()
        {
            if (m_transformers == null)
            {
                m_transformers = new Transformers(this);
                NotifyAdded(m_transformers, m_configRoot);
            }

            return m_transformers;
        }

        /// <summary>
        /// A duplicate ItemName returns false before anything is touched. Otherwise the provider is
        /// bound to this model, the container is ensured so it can serve as the reported parent,
        /// defaults are applied only for user additions, and the provider is stored and reported.
        /// </summary>
        public bool AddProvider(Provider prov, bool userAdded)
        {
            if (m_providerDict.ContainsKey(prov.ItemName))
            {
                return false;
            }
       
            // Add this object to the configuration model.
            prov.SetConfigModel(this);
            GetProviders();         // Create singleton if necessary

            if (userAdded)
            {
                prov.SetNewItemDefaults();
            }

            // The key is read from ItemName at this point, after any defaults have been applied.
            m_providerDict.Add(prov.ItemName, prov);
            NotifyAdded(prov, m_providers);

            return true;
        }

        /// <summary>
        /// Returns null when no registered prototype has the class, or when the name is already
        /// used. Otherwise it returns the new provider, already added with userAdded false so no
        /// defaults are applied.
        /// </summary>
        public Provider CreateProvider(string provClass, string provName, bool enable)
        {
            Provider prov = null;

            // Find the first provider with the specified class
            foreach (Provider p in m_providerTypes)
            {
                // foreach casts each element to Provider; this list is filled only through
                // RegisterProvider, which takes a Provider.
                if (p.GetClass() == provClass)
                {
                    prov = p;
                    break;
                }
            }

            // Did we find a provider with the specified class?
            if (prov == null)
            {
                return null;
            }

            // Create an object of the same type as prov
            Provider newProv = (Provider)Activator.CreateInstance(prov.GetType(), new object[] { provName });

            // Enable or disable
            newProv.Enable = enable;

            // Try to add it to the model
            if (!AddProvider(newProv, false))
            {
                // Failed, delete the object
                newProv = null;
            }

            // Null here means the add was rejected because the name was already in use.
            return newProv;
        }

        /// <summary>
        /// Same sequence as AddProvider: duplicate check, bind to model, ensure container, optional
        /// defaults, store, then notify.
        /// </summary>
        public bool AddCapture(Capture cap, bool userAdded)
        {
            if (m_captureDict.ContainsKey(cap.ItemName))
            {
                return false;
            }

            // Add this object to the configuration model.
            cap.SetConfigModel(this);
            GetCaptures();         // Create singleton if necessary

            if (userAdded)
            {
                cap.SetNewItemDefaults();
            }

            m_captureDict.Add(cap.ItemName, cap);
            NotifyAdded(cap, m_captures);

            return true;
        }

        /// <summary>
        /// Same sequence as AddProvider, using the transformer dictionary and container.
        /// </summary>
        public bool AddTransformer(Transformer item, bool userAdded)
        {
            if (m_transformerDict.ContainsKey(item.ItemName))
            {
                return false;
            }

            // Add this object to the configuration model.
            item.SetConfigModel(this);
            GetTransformers();         // Create singleton if necessary

            if (userAdded)
            {
                item.SetNewItemDefaults();
            }

            m_transformerDict.Add(item.ItemName, item);
            NotifyAdded(item, m_transformers);

            return true;
        }

        /// <summary>
        /// Mirror of CreateProvider: unknown class or duplicate name yields null; the new capture
        /// is added without defaults.
        /// </summary>
        public Capture CreateCapture(string capClass, string capName, bool enable)
        {
            Capture cap = null;

            // Find the first capture with the specified class
            foreach (Capture c in m_captureTypes)
            {
                if (c.GetClass() == capClass)
                {
                    cap = c;
                    break;
                }
            }

            // Did we find a capture with the specified class?
            if (cap == null)
            {
                return null;
            }

            // Create an object of the same type as cap
            Capture newCap = (Capture)Activator.CreateInstance(cap.GetType(), new object[] { capName });

            // Enable or disable
            newCap.Enable = enable;

            // Try to add it to the model
            if (!AddCapture(newCap, false))
            {
                // Failed, delete the object
                newCap = null;
            }

            return newCap;
        }

        /// <summary>
        /// Mirror of CreateProvider for transformers.
        /// </summary>
        public Transformer CreateTransformer(string itemClass, string itemName, bool enable)
        {
            Transformer item = null;

            // Find the first transformer with the specified class
            foreach (Transformer i in m_transformerTypes)
            {
                if (i.GetClass() == itemClass)
                {
                    item = i;
                    break;
                }
            }

            // Did we find a transformer with the specified class?
            if (item == null)
            {
                return null;
            }

            // Create an object of the same type as item
            Transformer newItem = (Transformer)Activator.CreateInstance(item.GetType(), new object[] { itemName });

            // Enable or disable
            newItem.Enable = enable;

            // Try to add it to the model
            if (!AddTransformer(newItem, false))
            {
                // Failed, delete the object
                newItem = null;
            }

            return newItem;
        }

        /// <summary>
        /// Returns null when no provider has that name; lookup is by exact key.
        /// </summary>
        public Provider GetExistingProvider(string provName)
        {
            Provider prov = null;

            if (m_providerDict.ContainsKey(provName) )
            {
                prov = m_providerDict[provName];
            }
            return prov;
        }
       
        /// <summary>
        /// Callback given to the static provider registration; it only appends, so a prototype
        /// registered twice appears twice.
        /// </summary>
        private void RegisterProvider(Provider prov)
        {
            m_providerTypes.Add(prov);
        }

        /// <summary>
        /// Callback given to the static capture registration; it only appends.
        /// </summary>
        private void RegisterCapture(Capture cap)
        {
            m_captureTypes.Add(cap);
        }

        /// <summary>
        /// Callback given to the static transformer registration; it only appends.
        /// </summary>
        private void RegisterTransformer(Transformer trans)
        {
            m_transformerTypes.Add(trans);
        }

        /// <summary>
        /// Fails without change if newName is already a key, including when it equals the item's
        /// current name. The old key must be removed before SetItemName changes ItemName, or the
        /// stale entry would stay behind. Example: renaming "A" to "B" removes key "A", renames the
        /// item, then adds key "B".
        /// </summary>
        private bool RenameItem<Type>(Dictionary<string, Type> dict, Type item, string newName) where Type : TreeEntry
        {
            if (dict.ContainsKey(newName))
            {
                return false;
            }

            dict.Remove(item.ItemName);
            item.SetItemName(newName);
            dict.Add(item.ItemName, item);

            NotifyRenamed(item);

            return true;
        }

        /// <summary>
        /// Provider names stay unique through RenameItem.
        /// </summary>
        public bool RenameProvider(Provider prov, string newName)
        {
            return RenameItem< Provider >(m_providerDict, prov, newName);
        }

        public bool RenameCapture(Capture cap, string newName)
        {
            return RenameItem<Capture>(m_captureDict, cap, newName);
        }

        public bool RenameTransformer(Transformer item, string newName)
        {
            return RenameItem<Transformer>(m_transformerDict, item, newName);
        }

        public bool RenameProfile(Profile prof, string newName)
        {
            return RenameItem<Profile>(m_profileDict, prof, newName);
        }

        /// <summary>
        /// No uniqueness check is made for includes, and the method returns true for every call.
        /// </summary>
        public bool RenameInclude(Include inc, string newName)
        {
            inc.SetItemName(newName);

            // newName = the file path of the include file.
            NotifyRenamed(inc);

            return true;
        }

        /// <summary>
        /// Copy directories are unkeyed, so any name is accepted and true is returned.
        /// </summary>
        public bool RenameCopyDirectory(CopyDirectory cd, string newName)
        {
            cd.SetItemName(newName);
            NotifyRenamed(cd);
            return true;
        }

        /// <summary>
        /// Unkeyed rename that accepts any name.
        /// </summary>
        public bool RenameHTTPGetFiles(HTTPGetFiles gf, string newName)
        {
            gf.SetItemName(newName);
            NotifyRenamed(gf);
            return true;
        }

        /// <summary>
        /// Unkeyed rename that accepts any name.
        /// </summary>
        public bool RenameManagedProcess(ManagedProcess mp, string newName)
        {
            mp.SetItemName(newName);
            NotifyRenamed(mp);
            return true;
        }

        /// <summary>
        /// Unkeyed rename that accepts any name.
        /// </summary>
        public bool RenameEnvVar(EnvVar ev, string newName)
        {
            ev.SetItemName(newName);
            NotifyRenamed(ev);
            return true;
        }

        /// <summary>
        /// Drops every section, container and item, but keeps the registered prototypes, the name
        /// counters, the filename and the notifier. Removed items are not reported one by one; the
        /// notifier gets one OnConfigCleared call instead.
        /// </summary>
        public void Clear()
        {
            m_logging = null;
            m_auditing = null;
            m_licence = null;
            m_supportInfo = null;
            m_cacheConfig = null;
            m_excelConfig = null;
            m_cacheHost = null;
            m_TREPConnector = null;
            m_WSConnector = null;
            m_WSJConnector = null;
            m_DataCollector = null;
            m_FIXConnector = null;
            m_providers = null;
            m_captures = null;
            m_transformers = null;
            m_profiles = null;
            m_includes = null;
            m_copyDirectories = null;
            m_httpGetFilesCtr = null;
            m_managedProcesses = null;
            m_environment = null;
            m_defaultProviders = null;

            m_providerDict.Clear();
            m_captureDict.Clear();
            m_transformerDict.Clear();
            m_profileDict.Clear();
            m_includeList.Clear();
            m_copyDirectoryList.Clear();
            m_httpGetFilesList.Clear();
            m_managedProcessList.Clear();
            m_envVarList.Clear();

            if (m_notify != null)
            {
                m_notify.OnConfigCleared();
            }
            
            // A new root is created and reported after the clear notification, so the view's first
            // entry after a clear is the fresh root.
            m_configRoot = new ConfigRoot();
            NotifyAdded(m_configRoot, null);
        }
        

        /// <summary>
        /// Remove an entry from the model.
        /// </summary>
        /// <param name="entry">The entry to remove</param>
        /// <returns>true if the entry was removed</returns>
        public bool Remove(TreeEntry entry)
        {
            // Singleton sections are children of the root, so this default parent serves the whole
            // reference-comparison chain.
            TreeEntry parent = m_configRoot;

            // Since singleton objects don't have a unique name we compare the entry references
            // to determine which object needs to be removed.
            bool singletonRemoved = false;
            if (entry == m_logging)
            {
                m_logging = null;
            }
            else if (entry == m_auditing)
            {
                m_auditing = null;
            }
            else if (entry == m_licence)
            {
                m_licence = null;
            }
            else if (entry == m_supportInfo)
            {
                m_supportInfo = null;
            }
            else if (entry == m_cacheConfig)
            {
                m_cacheConfig = null;
            }
            else if (entry == m_excelConfig)
            {
                m_excelConfig = null;
            }
            else if (entry == m_cacheHost)
            {
                m_cacheHost = null;
            }
            else if (entry == m_TREPConnector)
            {
                m_TREPConnector = null;
            }
            else if (entry == m_WSConnector)
            {
                m_WSConnector = null;
            }
            else if (entry == m_WSJConnector)
            {
                m_WSJConnector = null;
            }
            else if (entry == m_DataCollector)
            {
                m_DataCollector = null;
            }
            else if (entry == m_FIXConnector)
            {
                m_FIXConnector = null;
            }
            else if (entry == m_defaultProviders)
            {
                m_defaultProviders = null;
            }
            else
            {
                // Reset so that an entry not found in its collection falls through to the false
                // return below.
                parent = null;
                // Remove the entry from the collections.
                if (typeof(Provider).IsAssignableFrom(entry.GetType()))
                {
                    // Keyed groups remove by ItemName, so the stored object with that name is
                    // removed.
                    if (m_providerDict.Remove(entry.ItemName))
                    {
                        parent = m_providers; // get the parent item

                        if (m_providerDict.Count == 0)
                        {
                            m_providers = null;
                            singletonRemoved = true;
                        }
                    }
                }
                else if (typeof(Capture).IsAssignableFrom(entry.GetType()))
                {
                    if (m_captureDict.Remove(entry.ItemName))
                    {
                        parent = m_captures; // get the parent item

                        if (m_captureDict.Count == 0)
                        {
                            m_captures = null;
                            singletonRemoved = true;
                        }
                    }
                }
                else if (typeof(Transformer).IsAssignableFrom(entry.GetType()))
                {
                    if (m_transformerDict.Remove(entry.ItemName))
                    {
                        parent = m_transformers; // get the parent item

                        if (m_transformerDict.Count == 0)
                        {
                            m_transformers = null;
                            singletonRemoved = true;
                        }
                    }
                }
                else if (entry.GetType() == typeof(Profile))
                {
                    if (m_profileDict.Remove(entry.ItemName))
                    {
                        parent = m_profiles; // get the parent item

                        if (m_profileDict.Count == 0)
                        {
                            m_profiles = null;
                            singletonRemoved = true;
                        }
                    }
                }
                else if (entry.GetType() == typeof(Include))
                {
                    Include found = (Include)entry;
                    // List groups remove by reference, using the object's equality.
                    if (m_includeList.Remove(found))
                    {
                        parent = m_includes; // get the parent item

                        if (m_includeList.Count == 0)
                        {
                            m_includes = null;
                            singletonRemoved = true;
                        }
                    }
                }
                else if (entry.GetType() == typeof(CopyDirectory))
                {
                    CopyDirectory found = (CopyDirectory)entry;
                    if (m_copyDirectoryList.Remove(found))
                    {
                        parent = m_copyDirectories; // get the parent item

                        if (m_copyDirectoryList.Count == 0)
                        {
                            m_copyDirectories = null;
                            singletonRemoved = true;
                        }
                    }
                }
                else if (entry.GetType() == typeof(HTTPGetFiles))
                {
                    HTTPGetFiles found = (HTTPGetFiles)entry;
                    if (m_httpGetFilesList.Remove(found))
                    {
                        parent = m_httpGetFilesCtr; // get the parent item

                        if (m_httpGetFilesList.Count == 0)
                        {
                            m_httpGetFilesCtr = null;
                            singletonRemoved = true;
                        }
                    }
                }
                else if (entry.GetType() == typeof(ManagedProcess))
                {
                    ManagedProcess found = (ManagedProcess)entry;
                    if (m_managedProcessList.Remove(found))
                    {
                        parent = m_managedProcesses; // get the parent item

                        if (m_managedProcessList.Count == 0)
                        {
                            m_managedProcesses = null;
                            singletonRemoved = true;
                        }
                    }
                }
                else if (entry.GetType() == typeof(EnvVar))
                {
                    EnvVar found = (EnvVar)entry;
                    if (m_envVarList.Remove(found))
                    {
                        parent = m_environment; // get the parent item

                        if (m_envVarList.Count == 0)
                        {
                            m_environment = null;
                            singletonRemoved = true;
                        }
                    }
                }
                else
                {
                    // Remove other entries from parent
                    parent = entry.RemoveAndReturnParent();
                }

                if (parent == null)
                {
                    return false;
                }
            }

            // The child is reported before its container, which lets the view remove the child
            // while the parent still exists.
            NotifyRemoved(entry, parent);
            if (singletonRemoved)
            {
                NotifyRemoved(parent, m_configRoot);
            }
            return true;
        }

        /// <summary>
        /// Comments and whitespace are skipped so the first real content must be the Config
        /// element. An exception from the reader or ReadXml propagates after the reader is closed,
        /// and m_filename is then left unchanged. LoadFile does not call Clear.
        /// </summary>
        public void LoadFile(string filename)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            XmlReader rdr = XmlReader.Create(filename, settings);
            try
            {
                // Read positions on the first node; ReadStartElement then moves to content, so a
                // leading XML declaration is accepted.
                rdr.Read();
                rdr.ReadStartElement("Config");

                ReadXml(rdr);

                // Expects ReadXml to leave the reader on the closing Config tag.
                rdr.ReadEndElement();

            }
            finally
            {
                rdr.Close();
            }

            m_filename = filename;
        }

        public void SaveFile(string filename)
        {
            // Rename any existing file to something like:
            // <original name>-<yyyymmdd-HHMMSS>.xml.bak
            try
            {
                // Example: "cfg\main.xml" is moved to "cfg\main-yyyyMMdd-HHmmss.xml.bak" using the
                // local time to the second.
                String backupFile = Path.ChangeExtension(filename, null) + "-" + 
                    DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".xml.bak";
                FileInfo backupFileInfo = new FileInfo( backupFile );
                FileInfo origFileInfo = new FileInfo( filename );
                try
                {
                    // Clears a backup with the same timestamp first, because MoveTo fails when the
                    // target exists; any error here is ignored.
                    backupFileInfo.Delete();
                }
                catch (Exception)
                {
                }
                // When there is no existing file this throws and the outer catch skips the backup.
                origFileInfo.MoveTo(backupFile);
            }
            catch (Exception)
            {
            }

            // Creates or overwrites the target file with UTF-8 encoding.
            XmlTextWriter w = new XmlTextWriter(filename, Encoding.UTF8);
            try
            {
                w.Formatting = Formatting.Indented;
                w.WriteStartDocument();
                w.WriteStartElement("Config");

                WriteXml(w);

                w.WriteFullEndElement(); // "<Config />" would not load again (LoadFile reads an end tag)
                w.WriteEndDocument();
            }
            finally
            {
                w.Close();
            }
            // Recorded only after the write has finished, because an exception above skips this
            // line.
            m_filename = filename;

            // Finally delete the oldest backup files, keeping at most 5.
            try
            {
                // Pruning counts timestamped backups in the target directory, plus "name.xml.bak"
                // if present. When more than five exist, the oldest by last write time are deleted
                // until five remain. Every failure in this block is ignored, so a save never fails
                // because of backup cleanup.
                string dirname = Path.GetDirectoryName(filename);
                string matchString = Path.GetFileNameWithoutExtension(filename) + "-*.xml.bak";
                List<string> filenames = new List<string>(Directory.GetFiles(dirname, matchString));
                string customBak = filename + ".bak";
                if (File.Exists(customBak))
                {
                    filenames.Add(customBak);
                }
                if (filenames.Count > 5)
                {
                    SortedDictionary<DateTime, string> filesByDateTime = new SortedDictionary<DateTime, string>();
                    foreach (string file in filenames)
                    {
                        try
                        {
                            // Two files with the same timestamp make Add throw; the later one is
                            // skipped and is neither counted nor deleted.
                            filesByDateTime.Add(File.GetLastWriteTimeUtc(file), file);
                        }
                        catch (ArgumentException)
                        {
                        }
                    }

                    // Keep deleting the oldest backup file until we've reduced the number to 5.
                    while (filesByDateTime.Count > 5)
                    {
                        // SortedDictionary enumerates keys in ascending order, so the first entry
                        // is the oldest file.
                        var e = filesByDateTime.GetEnumerator();
                        e.MoveNext();
                        var kv = e.Current;

                        FileInfo fiToDelete = new FileInfo(kv.Value);
                        fiToDelete.Delete();

                        // Removing the key shrinks the count, which ends the loop; a failed Delete
                        // jumps to the outer catch and stops pruning.
                        filesByDateTime.Remove(kv.Key);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Null until a load, a save or SetFilename supplies a name.
        /// </summary>
        public String Filename
        {
            get { return m_filename; }
        }

        public void SetFilename(string filename)
        {
            m_filename = filename;
        }

        /// <summary>
        /// Only forwards to the notifier; the model keeps no modified flag of its own.
        /// </summary>
        public void SetModified()
        {
            if (m_notify != null)
            {
                m_notify.OnConfigModified();
            }
        }
    }
}
