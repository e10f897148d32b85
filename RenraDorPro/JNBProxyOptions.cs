using System;

using Microsoft.Win32;
using com.renrador.jnbproxyGui;

namespace com.renrador.plugin
{
	/// <summary>
	/// Represents the options stored with the current user in the system registry.
    /// </summary>
    public class JNBProxyOptions 
    {
        #region instance initialization
        /// <summary>
        /// Created eagerly when the class is initialized, so the registry is first read then. An
        /// exception from that read surfaces as a TypeInitializationException.
        /// </summary>
        private static JNBProxyOptions instance  = new JNBProxyOptions();

        /// <summary>
		/// Retrieves the singleton.
		/// </summary>
        public static JNBProxyOptions Instance
        {
            get
            {
                return instance;
            }
        }

        private JNBProxyOptions(){
            this.resetInstance();
        }
        #endregion instance initialization
        #region registry names
        private const string RENRADORPROKEYNAME = "SOFTWARE\\RENRADOR\\JNBRIDGEPRO\\V8.0";
        private const string ASKDOLONGOP = "AskDoLongOp"; // whether to ask if a long operation is to be conducted.
        private const string VERBOSEMODE = "Verbose";  // whether to produce an IIOP/BIRMI transcript.
        private const string FILESORFOLDER = "FilesOrFolder"; // whether to add files or folders to Java classpath wizard.

        #endregion registry names
        #region accessors
        /// <summary>
        /// Resets the singleton.
        /// </summary>
        public static void reset ()
        {
            // Rereads the registry and discards any in-memory changes that have not been saved.
            instance.resetInstance();
        }

        private bool verboseMode;

        /// <summary>
        /// Gets the value of the verbose setting.
        /// </summary>
        public bool VerboseMode
        {
            get
            {
                return this.verboseMode;
            }
        }

        private bool askAboutLongOperations = true;

        /// <summary>
        /// Gets or sets the value of whether to provide a warning and confirmation dialog before running a long operation (like
        /// running the native proxy generator, or Java Builder.)
        /// </summary>
        public bool AskAboutLongOperations
        {
            get
            {
                return this.askAboutLongOperations;
            }
            set
            {
                this.askAboutLongOperations = value;
            }
        }

        /// <summary>
        /// These initial values match the defaults resetInstance uses when a value is missing.
        /// </summary>
        private FilesOrFolder filesOrFolderChoice = FilesOrFolder.FOLDERS;

        /// <summary>
        /// Gets or sets whether to add folders or files to Java classpath wizard upon selecting
        /// Add Folders/Files button.
        /// </summary>
        public FilesOrFolder FilesOrFolderChoice
        {
            get
            {
                return this.filesOrFolderChoice;
            }
            set
            {
                this.filesOrFolderChoice = value;
            }
        }

        #endregion accessors
        #region registry manipulators
        /// <summary>
        /// Initializes the singleton (anew or after a save - reset() does the same thing.)
        /// </summary>
        private void resetInstance()
        {
            Object verboseObject = this.registryLookup(RENRADORPROKEYNAME, VERBOSEMODE);
            Object longOpObject = this.registryLookup(RENRADORPROKEYNAME, ASKDOLONGOP);
            Object filesOrFolderObject = this.registryLookup(RENRADORPROKEYNAME, FILESORFOLDER);

            // A missing value, or a key that cannot be read, leaves the default.
            if(verboseObject == null)
            {
                this.verboseMode = false;
            }
            else
            {
                // The stored value must be a string. A non-string value throws
                // InvalidCastException, and a string other than true or false (case-insensitive)
                // throws FormatException.
                this.verboseMode = Boolean.Parse((String) verboseObject);
            }
            
            if(longOpObject == null)
            {
                this.askAboutLongOperations = true;
            }
            else
            {
                this.askAboutLongOperations = Boolean.Parse((String) longOpObject);
            }

            if(filesOrFolderObject == null)
            {
                this.filesOrFolderChoice = FilesOrFolder.FOLDERS;
            }
            else
            {
                // The string must name a FilesOrFolder member, otherwise Enum.Parse throws
                // ArgumentException.
                this.filesOrFolderChoice = (FilesOrFolder) Enum.Parse(typeof(FilesOrFolder), (String) filesOrFolderObject);
            }

        }

        /// <summary>
        /// Retrieves registry values associated with a given name and key.
        /// </summary>
        /// <param name="keyName">Key name to search</param>
        /// <param name="valueName">Value name of requested value </param>
        /// <returns>the value if found, null otherwise.</returns>
        private Object registryLookup(String keyName, String valueName)
        {
            RegistryKey key = null;
            try
            {
                com.renrador.jnbcore.RegistryHelper.checkMigration();
                // CreateSubKey creates the key when it is absent, so even a read can add it under
                // the current user.
                key = Registry.CurrentUser.CreateSubKey(keyName);
            }
            catch(UnauthorizedAccessException) // this happens in Vista if the user isn't running with admin privs.
            {
                // okay, we don't want to create it, we only want to do a read.
                try
                {
                    // Read-only fallback; this returns null if the key does not exist.
                    key = Registry.CurrentUser.OpenSubKey(keyName);
                }
                catch(Exception)
                {
                    return null; // this means there was no value for this key.
                }
            }
            catch(System.Security.SecurityException) // this happens in Vista/XP when the user isn't running with admin privs.
            {
                return null;
            }
            if(key == null) // the key does not exist and could not be created.
            {
                return null;
            }
            // GetValue returns null when the value is absent, which callers treat as "use the
            // default".
            Object theObject = key.GetValue(valueName);
            key.Close();
            return theObject;
        }

        /// <summary>
        /// Writes back a given value.
        /// </summary>
        /// <param name="keyName">Key name in system registry to write to.</param>
        /// <param name="valueName">Value name in system registry to write to.</param>
        /// <param name="theValue">Value to write</param>
        private void registryWriteBack(String keyName, String valueName, Object theValue)
        {
            RegistryKey key = null;

            try
            {
                com.renrador.jnbcore.RegistryHelper.checkMigration();
                key = Registry.CurrentUser.CreateSubKey(keyName);
            }
            catch(UnauthorizedAccessException)
            {
                try
                {
                    // Fallback that opens the key for writing. If this also fails, the value is
                    // silently not stored.
                    key = Registry.CurrentUser.OpenSubKey(keyName, true);
                }
                catch(Exception)
                {
                    return;
                }
            }
            catch(System.Security.SecurityException)
            {
                return;
            }
            if(key == null)
            {
                return;
            }
            // A bool is stored as its string form ("True" or "False"), which Boolean.Parse reads
            // back.
            key.SetValue(valueName, theValue);
            key.Close();
		}


        /// <summary>
        /// Saves all the options in the registry.
        /// </summary>
        internal void save()
        {
            // Only these two options are written, and VerboseMode is only read. The enum is stored
            // by name so that Enum.Parse can restore it.
            this.registryWriteBack(RENRADORPROKEYNAME, ASKDOLONGOP, this.askAboutLongOperations);
            this.registryWriteBack(RENRADORPROKEYNAME, FILESORFOLDER, this.filesOrFolderChoice.ToString());
        }
        #endregion registry manipulators
    }
}
