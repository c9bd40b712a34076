/*
 * Wraps two registry keys: a machine-wide install key under HKLM and a per-user home screen key
 * under HKCU, which is created with default values the first time it is missing. Each getter and
 * setter reads or writes one named value in one of the two keys, and does nothing when that key
 * could not be opened. GetRegistryValues merges both keys into one dictionary, and
 * SetRegistryValues writes only to the user key, so values edited in a round trip end up under
 * HKCU. Both keys are opened in the constructor and stay open until the finalizer closes them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace StartpDocProClient
{
    class UpdateRegistry
    {
        /// <summary>
        /// Per-user key at RegPath under HKCU, opened writable or created; holds the home screen
        /// defaults, DedicatedClient and PasswordRequired.
        /// </summary>
        private RegistryKey _rkey;
        private RegistryKey _installKey;
        private string RegPath = @"Software\pDoc Pro Client\Client Home Screen";

        //Constructor which does not take parameters for initializing variables.
        public UpdateRegistry()
        {
            // The Wow6432Node path is tried first, and the plain path only when it is missing.
            _installKey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\pDoc Pro Client", true);

            if (_installKey == null)
            {
                _installKey = Registry.LocalMachine.OpenSubKey(@"Software\pDoc Pro Client", true);
            }

            _rkey = Registry.CurrentUser.OpenSubKey(RegPath,true);

            //If path is not found, Create the path in the registry
            if (_rkey == null)
            {
                // Defaults are seeded only when the key is first created, so an existing key that
                // lacks one of these values is left without it.
                _rkey = Registry.CurrentUser.CreateSubKey(RegPath);

                // Display-Type is copied only when the install key holds one.
                string displayType = _installKey == null ? null : (string)_installKey.GetValue("Display-Type");
                if (displayType != null)
                {
                    _rkey.SetValue("Display-Type", displayType);
                }
                // Written as strings, so SetValue stores them as REG_SZ text rather than numbers.
                _rkey.SetValue("TimeSpan", "5000");
                _rkey.SetValue("Display-HomeScreen", "1");
                _rkey.SetValue("Minimize-HomeScreen", "1");             
            }
        }

        //Destructor for closing the registry
        ~UpdateRegistry()
        {
            // The finalizer runs only when the garbage collector collects the object, so both keys
            // stay open for at least the object's lifetime.
            if (_rkey != null)
            {
                _rkey.Close();
            }
            if (_installKey != null)
            {
                _installKey.Close();
            }
        }

        public void SetDedicatedOption(string dedicatedOption)
        {
            if (_rkey != null)
            {
                _rkey.SetValue("DedicatedClient", dedicatedOption);
            }
        }

        public string GetDedicatedOption()
        {
            string strDedicatedOption = string.Empty;
            
            if (_rkey != null)
            {
                // GetValue returns null for an absent value, so the result is null rather than
                // empty; empty comes back only when _rkey itself is null.
                strDedicatedOption = (string)_rkey.GetValue("DedicatedClient");                
            }

            return strDedicatedOption;
        }

        public void SetPortNumber(int iFreePort)
        {
            if (_installKey != null)
            {
                // The port is stored as text, e.g. 8080 becomes "8080", which is why GetPortNumber
                // returns a string.
                _installKey.SetValue("Port Number", iFreePort.ToString());
            }
        }

        public string GetPortNumber()
        {
            string strFreePort = string.Empty;
            if (_installKey != null)
            {
                // The cast throws if the value was stored as a non-string kind such as a DWORD.
                strFreePort = (string)_installKey.GetValue("Port Number");     
            }

            return strFreePort;
        }

        public void SetClientModeSelection(string clientModeSelection)
        {
            if (_installKey != null)
            {
                _installKey.SetValue("InstallModeSelection", clientModeSelection);
            }
        }

        public string GetClientModeSelection()
        {
            string clientModeSelection = string.Empty;
            if (_installKey != null)
            {
                clientModeSelection = (string)_installKey.GetValue("InstallModeSelection");
            }

            return clientModeSelection;
        }

        public void SetPasswordRequired(string passwordRequired)
        {
            if (_rkey != null)
            {
                _rkey.SetValue("PasswordRequired", passwordRequired);
            }
        }

        public string GetPasswordRequired()
        {
            string strPasswordRequired = string.Empty;

            if (_rkey != null)
            {
                strPasswordRequired = (string)_rkey.GetValue("PasswordRequired");
            }
            return strPasswordRequired;
        }

        public void SetInstallClientDedicatedMode(string installClientDedicatedMode)
        {
            if (_installKey != null)
            {
                _installKey.SetValue("InstallDedicatedMode", installClientDedicatedMode);
            }
        }

        public string GetInstallClientDedicatedMode()
        {
            string installClientDedicatedMode = string.Empty;
            if (_installKey != null)
            {
                installClientDedicatedMode = (string)_installKey.GetValue("InstallDedicatedMode");
            }

            return installClientDedicatedMode;
        }

        public Dictionary<string, object> GetRegistryValues()
        {
            // The install key's values first, then the user's home screen values over them. Null
            // when neither key is open.
            if (_installKey == null && _rkey == null)
            {
                return null;
            }

            Dictionary<string, object> registryValues = new Dictionary<string, object>();
            // The indexer assignment overwrites rather than throwing on a name present in both
            // keys, e.g. Display-Type copied at creation.
            foreach (RegistryKey registryKey in new RegistryKey[] { _installKey, _rkey })
            {
                if (registryKey != null)
                {
                    foreach (string valueName in registryKey.GetValueNames())
                    {
                        // GetValue returns the value in its registry type (a string, a boxed int
                        // for a DWORD, and so on), so callers must cast per value.
                        registryValues[valueName] = registryKey.GetValue(valueName);
                    }
                }
            }

            return registryValues;
        }

        public void SetRegistryValues(Dictionary<string, object> registryValues)
        {
            if (_rkey != null)
            {
                // A null dictionary makes the foreach throw; nothing is ever written to the
                // install key from here.
                foreach (KeyValuePair<string, object> registryValue in registryValues)
                {
                    // Install key values handed back unchanged stay in the install key only.
                    if (_installKey == null || !Equals(_installKey.GetValue(registryValue.Key), registryValue.Value))
                    {
                        // SetValue picks the registry kind from the object's runtime type, and
                        // throws on a null value.
                        _rkey.SetValue(registryValue.Key, registryValue.Value);
                    }
                }
            }
        }

        public string GetCopyrightText()
        {
            string copyrightText = string.Empty;
            if (_installKey != null)
            {
                copyrightText = (string)_installKey.GetValue("Copyright");
            }

            return copyrightText;
        }

        public string GetpDocProClientVersion()
        {
            string pDocProClientVersion = string.Empty;
            if (_installKey != null)
            {
                // Returns null when the install key has no Version value, and empty only when no
                // install key was found.
                pDocProClientVersion = (string)_installKey.GetValue("Version");
            }

            return pDocProClientVersion;
        }
    }
}
