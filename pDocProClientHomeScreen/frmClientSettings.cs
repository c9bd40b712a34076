/*
 * A settings dialog for the client home screen. On load it shows the machine name, the first
 * resolved IP address, the version and the port number. It reads the display flags through
 * UpdateRegistry and hides the display options for dedicated clients. Terminate checks an optional
 * SHA-256 password, runs StartWindowsClient.exe, derives IsTerminated from the user's Shell policy
 * value and closes. Apply saves the display flags, writes a changed port number to HKLM, sets
 * isPortNumberchanged and closes. Update validates a license key through KSMain, registers it
 * online when needed and stores it under HKCU. Callers read IsTerminated, IsMinimized and
 * isPortNumberchanged once the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using INTERSIGNLib;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Management;
using System.Net;
using System.Globalization;
using log4net;
using StartpDocProClient;
namespace pDocProClientHomeScreen
{
    /// <summary>
    /// Summary description for frmClientSettings.
    /// </summary>
    public partial class frmClientSettings : Form
    {
        /// <summary>
        /// Message texts for the message boxes in the terminate, update and apply handlers; only
        /// the two port texts and the two password texts are picked by validation steps in this
        /// class.
        /// </summary>
        private const string ERROR_MSG_PWD_NULL_EMPTY = "Failed to terminate the Home screen. Password field should not be null or empty.";
        private const string ERROR_MSG_WRONG_PWD = "Failed to terminate the Home Screen. Enter correct password";
        private const string ERROR_MSG_LICENSE_KEY_NULL_EMPTY = "Failed to update the application. License key should not be null or empty.";
        /// <summary>
        /// The length named here matches the Length != 29 check in btnUpdate_Click, which counts
        /// characters after trimming.
        /// </summary>
        private const string ERROR_MSG_WRONG_LICENSE_KEY = "You have entered an invalid license key. The length of the license key should be 29 characters with -s";
        private const string ERROR_MSG_PORT_NULL_EMPTY = "Port number cannot be blank.";
        /// <summary>
        /// The bounds in this text must be kept in step with the numeric range check in
        /// btnHomeScreenOptions_Click.
        /// </summary>
        private const string ERROR_MSG_PORT_INVALID = "Port number range from 1058 to 65535.";
        /// <summary>
        /// Used only by GetPortNumberFromLocalMachine, which sets it to null and reopens it on
        /// every call, so no handle is kept between calls.
        /// </summary>
        private Microsoft.Win32.RegistryKey _regKey;

        /// <summary>
        /// Set by btnTerminate_Click just before Close and read by callers through IsTerminated; it
        /// stays false when the password check fails or when the Shell policy value equals the home
        /// screen executable path.
        /// </summary>
        private bool _isTerminated;
        /// <summary>
        /// Written only by the Apply handler from the minimize checkbox and exposed through
        /// IsMinimized; it is false until Apply runs.
        /// </summary>
        private bool _isMinimized;
        /// <summary>
        /// Decided in frmClientSettings_Load from the DedicatedClient or InstallDedicatedMode
        /// values; txtAnyKey_GotFocus reads it to choose when to launch the on-screen keyboard.
        /// </summary>
        private bool _isDedicated;
        /// <summary>
        /// Set to true only after the port number has been written to HKLM in the Apply handler;
        /// nothing in this class ever resets it.
        /// </summary>
        public bool isPortNumberchanged;
        // String variables to store Expiry date and License key
        private string ExpiryDate = string.Empty;
        /// <summary>
        /// Filled by GetApplicationLicenseInfo from the HKCU value or, when that value is missing,
        /// the HKLM value; it keeps the last key that was read.
        /// </summary>
        private string LicenseKey = string.Empty;
        /// <summary>
        /// One logger for the class; every call below checks IsDebugEnabled first, so message
        /// strings are only built when debug logging is on.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger
         (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Default constructor
        /// </summary>
        public frmClientSettings()
        {
            // Loads the log4net configuration from the application configuration each time a
            // dialog is built; it runs before InitializeComponent so the logger is ready before
            // any handler fires.
            log4net.Config.XmlConfigurator.Configure();
            // Required for Windows Form Designer support
            InitializeComponent();        
        }

        /// <summary>
        /// Event handler for the ok button click
        /// </summary>
        private void btnTerminate_Click(object sender, System.EventArgs e)
        {
            // The password path and the no-password path below run the same helper launch and the
            // same shell check; only the first adds the hash comparison.
            if (log.IsDebugEnabled) log.Debug("HOMESCREEN :: frmClientSettings :: In btnTerminate");
            // Get terminate password
            string enteredPWD = txtPassword.Text.Trim();
            // A fresh UpdateRegistry is created per click, so the password and its required flag
            // are read from the registry at click time and not cached from load.
            UpdateRegistry ur = new UpdateRegistry();
            // Get registry values
            if (log.IsDebugEnabled)
                log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Before getting registry values"); 
            // A null result is allowed; the Password and PasswordRequired strings then stay empty
            // and the no-password branch runs.
            Dictionary<string, object> registryEntries = ur.GetRegistryValues();
            String regPassword = string.Empty;
            String regPasswordRequired = string.Empty;

            // When the dictionary is null or lacks PasswordRequired, the flag stays empty, so any
            // value other than "1" lets termination proceed without a password.
            if (registryEntries != null)
            {
                if (registryEntries.ContainsKey("Password"))
                {
                    // The cast expects the stored value to be a string; the same holds for
                    // PasswordRequired.
                    regPassword = (string)registryEntries["Password"];
                }
                if (registryEntries.ContainsKey("PasswordRequired"))
                {
                    regPasswordRequired = (string)registryEntries["PasswordRequired"];
                }
            }
            // check for terminate password
            if (regPasswordRequired == "1")
            {
                // The check uses the trimmed text, so a password of only spaces counts as empty
                // and stops here before any hashing.
                if (string.IsNullOrEmpty(txtPassword.Text.Trim()))
                {
                    //  Check of the password entered
                    MessageBox.Show(ERROR_MSG_PWD_NULL_EMPTY, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // If a password is required but no hash is stored, every entry is rejected with
                // the wrong-password message.
                if (!string.IsNullOrEmpty(regPassword))
                {
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: password received from registry");
                    // Encode the entered password
                    HashAlgorithm hashAlgorithm = SHA256.Create();
                    // The stored value must be Base64 of the SHA-256 digest of the trimmed
                    // password's UTF-8 bytes; the 32-byte digest always encodes to 44 characters
                    // ending in one '=', and the comparison below is case-sensitive.
                    string enteredEncodePWD = Convert.ToBase64String(hashAlgorithm.ComputeHash(System.Text.Encoding.UTF8.GetBytes(enteredPWD)));
                    // Check for entered password same as registry password or not
                    if (regPassword == enteredEncodePWD)
                    {
                        // Password matching. hence close the windows
                        try
                        {
                            // Close the windows update wizard if opend.                                                        
                            if (log.IsDebugEnabled)
                                log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Before starting MakeWindowsClient"); 
                            // The helper is looked up in the folder of the entry assembly; if it
                            // is missing, the launch is skipped and termination goes on.
                            string processPath = Assembly.GetEntryAssembly().Location;
                            processPath = Path.GetDirectoryName(processPath);
                            processPath = Path.Combine(processPath, "StartWindowsClient.exe");
                            if (File.Exists(processPath))
                            {
                                Process proc = new Process();
                                proc.StartInfo.FileName = processPath;
                                proc.StartInfo.UseShellExecute = true;
                                proc.Start();
                                // WaitForExit blocks the UI thread until the helper process ends,
                                // so the registry check and Close below run only after the helper
                                // has finished.
                                proc.WaitForExit();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A launch failure is only logged; the shell check and Close still
                            // run.
                            if (log.IsDebugEnabled)
                                log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: EXCEPTION = " + ex.Message);
                        }
                        // Exit the Homescreen app
                        if (log.IsDebugEnabled)
                            log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Before checking system entry under policies in the registry");
                        // The HKCU Policies\System key is opened read-only; if it is absent, no
                        // custom shell is set for this user and termination is flagged.
                        RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System", false);
                        if (regKey == null)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Unable to find the system entry under policies in the registry. Hence set terminate flag to true");                            
                            _isTerminated = true;
                        }
                        else
                        {
                            // A missing Shell value and an empty Shell value both lead to
                            // _isTerminated = true.
                            Object shellValue = regKey.GetValue("Shell");
                            if (shellValue != null)
                            {
                                String shellPath = shellValue.ToString();
                                if (!string.IsNullOrEmpty(shellPath))
                                {
                                    // If the application key under HKLM is missing, neither branch
                                    // runs and _isTerminated keeps its earlier value, which is
                                    // false unless set before.
                                    RegistryKey regKeylocalMachine = Registry.LocalMachine.OpenSubKey("Software\\pDoc Pro Client", false);
                                    if (regKeylocalMachine != null)
                                    {
                                        // A missing Setup Path gives null, and appending yields
                                        // just "\pDocProClientHomeScreen.exe", which rarely equals
                                        // a real shell path, so termination is then flagged.
                                        String appPath = (String)regKeylocalMachine.GetValue("Setup Path");
                                        appPath += "\\pDocProClientHomeScreen.exe";
                                        // An exact, case-sensitive string comparison: a Shell path
                                        // that differs only in letter case or in a trailing
                                        // separator counts as different and sets the flag to true.
                                        if (shellPath == appPath)
                                        {
                                            if (log.IsDebugEnabled)
                                                log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Homescreen path is different from shell entry path. Hence unable to terminate the HomeScreen.");     
                                            _isTerminated = false;
                                        }
                                        else
                                        {
                                            if (log.IsDebugEnabled)
                                                log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Homescreen path matched with the shell path. Hence set terminate flag to true");      
                                            _isTerminated = true;
                                        }
                                    }                                    
                                }
                                else
                                {
                                    if (log.IsDebugEnabled)
                                        log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Unable to find the shell value in the registry. Hence set terminate flag to true.");                                        
                                    _isTerminated = true;
                                }
                            }
                            else
                            {
                                if (log.IsDebugEnabled)
                                    log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Unable to find the shell entry in the registry. Hence set terminate flag to true");   
                                _isTerminated = true;
                            }
                        }
                        if (log.IsDebugEnabled)
                            log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Before closing frmClientSettings window");    
                        // The dialog closes whatever the flag's value; the caller decides what to
                        // do by reading IsTerminated.
                        Close();
                    }
                    else
                    {
                        // Sorry Password failed
                        MessageBox.Show(ERROR_MSG_WRONG_PWD, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        //Password fields sets to empty
                        txtPassword.Text = "";
                        // Moving focus back raises GotFocus on the password box, which may launch
                        // the on-screen keyboard again on tablet PCs.
                        txtPassword.Focus();
                    }
                }
                else
                {
                    // Sorry Password failed
                    MessageBox.Show(ERROR_MSG_WRONG_PWD, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    //Password fields sets to empty
                    txtPassword.Text = "";
                    // Reached when a password is required but no hash is stored; the input is
                    // cleared as for a wrong password.
                    txtPassword.Focus();
                }
            }
            else
            {
                // Close the windows update wizard if opend.                                                        
                try
                {
                    // No password is asked for on this path; the steps match the password branch
                    // from here on.
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Before starting MakeWindowsClient");   

                    // The helper is resolved next to the entry assembly, as in the password
                    // branch; a missing file skips the launch silently.
                    string processPath = Assembly.GetEntryAssembly().Location;
                    processPath = Path.GetDirectoryName(processPath);
                    processPath = Path.Combine(processPath, "StartWindowsClient.exe");
                    if (File.Exists(processPath))
                    {
                        Process proc = new Process();
                        proc.StartInfo.FileName = processPath;
                        proc.StartInfo.UseShellExecute = true;
                        proc.Start();
                        // Blocks the dialog until the helper exits, so the shell policy is read
                        // only after the helper has run.
                        proc.WaitForExit();
                    }   
                }
                catch (Exception ex)
                {
                    // Exceptions from the launch are only logged so that termination still
                    // completes.
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: EXCEPTION = " + ex.Message);
                }
                // Exit the Homescreen app
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Before checking system entry under policies in the registry");   
              
                // A missing policies key means no per-user shell replacement, so termination is
                // flagged.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\System", false);
                if (regKey == null)
                {
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Unable to find the system entry under policies in the registry. Hence set terminate flag to true");   
                    _isTerminated = true;
                }
                else
                {
                    // The value is read as an object and converted with ToString, so a non-string
                    // registry value is also compared as text.
                    Object shellValue = regKey.GetValue("Shell");
                    if (shellValue != null)
                    {
                        String shellPath = shellValue.ToString();
                        if (!string.IsNullOrEmpty(shellPath))
                        {
                            // A missing HKLM application key leaves _isTerminated unchanged.
                            RegistryKey regKeylocalMachine = Registry.LocalMachine.OpenSubKey("Software\\pDoc Pro Client", false);
                            if (regKeylocalMachine != null)
                            {
                                // Concatenation with a null Setup Path yields only the file name
                                // with a leading backslash.
                                String appPath = (String)regKeylocalMachine.GetValue("Setup Path");
                                appPath += "\\pDocProClientHomeScreen.exe";
                                // When the Shell value equals the home screen path, _isTerminated
                                // is set to false.
                                if (shellPath == appPath)
                                {
                                    if (log.IsDebugEnabled)
                                        log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Homescreen path is different from shell entry path. Hence unable to terminate the HomeScreen.");   
                             
                                    // The dialog still closes below even though the flag is false.
                                    _isTerminated = false;
                                }
                                else
                                {
                                    if (log.IsDebugEnabled)
                                        log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Homescreen path matched with the shell path. Hence set terminate flag to true");   
                                
                                    // Any other non-empty Shell value sets the flag to true.
                                    _isTerminated = true;
                                }
                            }
                        }
                        else
                        {
                            if (log.IsDebugEnabled)
                                log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Unable to find the shell value in the registry. Hence set terminate flag to true.");                                   
                        
                            // An empty Shell string counts the same as a missing one.
                            _isTerminated = true;
                        }
                    }
                    else
                    {
                        if (log.IsDebugEnabled)
                            log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Unable to find the shell entry in the registry. Hence set terminate flag to true");   
                    
                        // No Shell value under the policies key also sets the flag to true.
                        _isTerminated = true;
                    }
                }
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: btnTerminate :: Before closing frmClientSettings window");            
                // Closes the dialog in every outcome of the shell check.
                Close();                  
            }

        }
        /// <summary>
        /// To update the license key
        /// </summary>        
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // Every failure inside, including registry or COM errors, is only logged at debug
            // level, and the user sees no message for it.
            try
            {
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: In UpdateKey");
                // Update the License key        
                string licenseKey = txtLicenseKey.Text;
                // Only surrounding whitespace is removed; inner spaces still count toward the
                // 29-character length.
                licenseKey = licenseKey.Trim();
                if (string.IsNullOrEmpty(licenseKey))
                {
                    MessageBox.Show(ERROR_MSG_LICENSE_KEY_NULL_EMPTY, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Keys of any other length stop here, before the licensing object is created.
                if (licenseKey.Length != 29)
                {
                    MessageBox.Show(ERROR_MSG_WRONG_LICENSE_KEY, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: Before callin KSMain");  
                // The licensing object is created per click, and ProductID must be set before
                // CheckProduct validates the key against it.
                KSMain intersignObj = new KSMainClass();
                intersignObj.ProductID = 4; // product id of this application
                // The key is uppercased after the length check; this uppercase form is passed to
                // the licensing calls, written to the registry and shown in the label.
                licenseKey = licenseKey.ToUpper(); // key must be in uppercase
                string message = string.Empty;
                // Check for CDKey
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: Before calling CheckProduct for CDKEY = " + licenseKey); 
                // Zero means the key passed validation; any other code is mapped to a message
                // below and the handler returns.
                int errorCode = intersignObj.CheckProduct(licenseKey);
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: CheckProduct result = " + errorCode.ToString()); 
                if (errorCode != 0)
                {
                    switch (errorCode)
                    {
                        case 1: //Product not found
                            message = "The License Key you have entered does not belong to pDoc Pro Client. Enter correct values and try again.";
                            break;
                        case 7: //Invalid CDKEY [1]
                            message = "Failed to validate the License Key due to an invalid entry in the first field of the License Key. Enter correct values and try again.";
                            break;
                        case 8: //Invalid CDKEY [2]
                            message = "Failed to validate the License Key due to an invalid entry in the second field of the License Key. Enter correct values and try again.";
                            break;
                        case 9: //Invalid CDKEY [3]
                            message = "Failed to validate the License Key due to an invalid entry in the third field of the License Key. Enter correct values and try again.";
                            break;
                        case 10: //Invalid CDKEY [4]
                            message = "Failed to validate the License Key due to an invalid entry in the fourth field of the License Key. Enter correct values and try again.";
                            break;
                        case 11: //Invalid CDKEY [5]
                            message = "Failed to validate the License Key due to an invalid entry in the fifth (i.e. last) field of the License Key. Enter correct values and try again.";
                            break;
                        case 17: //Invalid CDKEY length
                            message = "Failed to validate the License Key due as the no. of characters are not equal to 29. Enter correct values and try again.";
                            break;
                        case 45: // Contains invalid character
                            message = "The License Key cannot contain the characters L,I,O,1,0. Enter a valid License Key and try again.";
                            break;
                        // Codes not listed above, for example 2 or 12, get the generic
                        // registration message.
                        default:
                            message = "An unknown error has occurred during registration.\nIf the problem persists, please contact your vendor.";
                            break;
                    }
                    MessageBox.Show(message, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Only the local reference is dropped; no registry value is changed on a
                    // validation failure.
                    intersignObj = null;
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: Update CD Key failed. Hence return."); 
                    return;
                }

                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: Before calling IsRegistered."); 
                // Check the machine is already registered or not
                if (!intersignObj.IsRegistered(licenseKey))
                {
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: IsRegistered failed for the CDKey = " + licenseKey); 
                    // The code is reset so that the value tested below comes only from
                    // InstallAndRegister.
                    errorCode = 0;
                    // Placeholder customer details are supplied before registration: single spaces
                    // in most fields and two empty strings.
                    intersignObj.SetCustDetails(" ", " ", " ", " ", " ", " ", " ", " ", string.Empty, string.Empty, " ");
                    // Register the key
                    errorCode = intersignObj.InstallAndRegister(licenseKey, "http://registration.example/Registration.aspx");
                    if (errorCode != 0)
                    {
                        switch (errorCode)
                        {
                            case 0:
                                message = "The product has been registered successfully.";
                                break;
                            case 7: //Invalid CDKEY [1]
                                message = "Failed to validate the License Key due an invalid entry in the first field of the License Key. Enter correct values and try again.";
                                break;
                            case 8: //Invalid CDKEY [2]
                                message = "Failed to validate the License Key due an invalid entry in the second field of the License Key. Enter correct values and try again.";
                                break;
                            case 9: //Invalid CDKEY [3]
                                message = "Failed to validate the License Key due an invalid entry in the third field of the License Key. Enter correct values and try again.";
                                break;
                            case 10: //Invalid CDKEY [4]
                                message = "Failed to validate the License Key due an invalid entry in the fourth field of the License Key. Enter correct values and try again.";
                                break;
                            case 11: //Invalid CDKEY [5]
                                message = "Failed to validate the License Key due an invalid entry in the fifth (i.e. last) field of the License Key. Enter correct values and try again.";
                                break;
                            // Both authorization codes share one message.
                            case 13: //CDKEY Authorization Failed [1]                        
                            case 14: //CDKEY Authorization Failed [2]
                                message = "The License Key is configured for single authorization only or the authorization process is locked.\nPlease contact our Tech Support at 1-555-555-0100.";
                                break;
                            case 16: //Invalid URL
                                message = "The specified URL is invalid.  Provide a valid URL and try again.";
                                break;
                            case 19: //Unable to generate the machine key
                                message = "Could not create a Machine Key for the License Key. Check the License Key and try again.";
                                break;
                            case 20: //Invalid MachineKey received from machine
                                message = "An invalid Machine Key was generated for the License Key.  Check the License Key and try again.";
                                break;
                            case 21: //USER_INFO_MANDETORY
                                message = "Some mandatory user information is missing in order to register the product.  Provide all the user credentials and try again.";
                                break;
                            // Three network or server codes share this message and the default
                            // one.
                            case 23: //NO_INTERNET_CONNECTION                        
                            case 24: // HTTP-SERVER-ERROR 500
                            case 30: // OLD - HTTP-SERVER-ERROR
                                message = "A problem was encountered while trying to verify and authorize your License Key. Error Number is %ld. The problem might be related to your firewall settings or your network setup or the License Key itself.\nPlease contact our Tech Support at 1-555-555-0100.";
                                break;
                            case 55: //Maximum registrations reached
                                message = "Maximum number of allowed registrations have been reached for the CD Key.\nPlease contact our Tech Support at 1-555-555-0100.";
                                break;
                            default:
                                message = "A problem was encountered while trying to verify and authorize your License Key. Error Number is %ld. The problem might be related to your firewall settings or your network setup or the License Key itself.\nPlease contact our Tech Support at 1-555-555-0100.";
                                break;
                        }
                        // On failure the message is shown and logged, and the handler returns
                        // without writing the key.
                        MessageBox.Show(message, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        if (log.IsDebugEnabled)
                            log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: " + message);
                        intersignObj = null;
                        return;
                    }
                    // The success message is shown before the key is written to the registry.
                    MessageBox.Show("License Key updated successfully.", "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: Before update CDKey to the registry.");  
                    RegistryKey regKey1 = null;
                    // The HKCU application key is opened writable, and the key is stored under the
                    // value name "License Key", which GetApplicationLicenseInfo reads first.
                    regKey1 = Registry.CurrentUser.OpenSubKey("Software\\pDoc Pro Client", true);
                    regKey1.SetValue("License Key", licenseKey);
                    regKey1.Close();
                    // The input box is cleared and the label shows the stored uppercase key.
                    txtLicenseKey.Text = "";
                    lblLicenseKey.Text = licenseKey;                    
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: Before calling GetApplicationLicenseInfo.");  
                    // Rereads the key from the registry and recomputes the expiry label; a trial
                    // period of zero also hides the update controls and shrinks the group and the
                    // form.
                    GetApplicationLicenseInfo();
                    intersignObj = null;
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: Out UpdateKey.");  
                    return;
                }
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: Before adding CDKey in the registry."); 
                // For an already registered key, the key is stored the same way but
                // GetApplicationLicenseInfo is not called, so the expiry label is not refreshed.
                RegistryKey regKey2 = null;
                regKey2 = Registry.CurrentUser.OpenSubKey("Software\\pDoc Pro Client", true);
                regKey2.SetValue("License Key", licenseKey);
                regKey2.Close();
                MessageBox.Show("License Key updated successfully.", "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtLicenseKey.Text = "";
                lblLicenseKey.Text = licenseKey;
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: UpdateKey :: RETURN SUCCESS.");  
            }
            catch (Exception ex)
            {
                // Catches failures from every step above, including the registry writes, so a
                // failed write only leaves a debug log entry.
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: btnUpdate :: EXCEPTION = " + ex.Message);  
            }          
        }
        /// <summary>
        /// On focus of a particular textbox
        /// </summary>
        private void txtAnyKey_GotFocus(object sender, System.EventArgs e)
        {
            // Runs only when WPF reports a tablet PC. Dedicated with no keyboards: the keyboard is
            // shown. Dedicated with one: shown only if PCSystemType is 2. Dedicated with more:
            // shown only in portrait, height greater than width. Non-dedicated: shown only with
            // more than one keyboard and in portrait. For example, a non-dedicated 1920x1080
            // tablet with two keyboards gets nothing, and a 1080x1920 one gets the keyboard.
            if (System.Windows.SystemParameters.IsTabletPC)
            {
                int height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                int width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                // Counts WMI Win32_Keyboard instances on every focus change, so the choice follows
                // keyboards attached or removed since load.
                int iKeyboardCount = GetKeyboardCount();
                
                if (_isDedicated == true)
                {
                    if (iKeyboardCount < 1)
                    {
                        ShowSoftKeyboard();
                    }
                    else if (iKeyboardCount == 1)
                    {
                        // The loop keeps the value of the last Win32_ComputerSystem instance; with
                        // none it stays 0 and no keyboard is shown.
                        UInt16 mSystemType = 0;
                        ManagementClass mclass = new ManagementClass("Win32_ComputerSystem");
                        ManagementObjectCollection minstances = mclass.GetInstances();
                        foreach (ManagementObject mobject in minstances)
                        {
                            // The unboxing cast expects the property to be a non-null UInt16.
                            mSystemType = (UInt16)mobject["PCSystemType"];
                        }
                        if (mSystemType == 2)
                        {
                            ShowSoftKeyboard();
                        }
                    }
                    else if (height > width)
                    {
                        ShowSoftKeyboard();
                    }
                }
                else if (iKeyboardCount > 1)
                {
                    if (height > width)
                    {
                        ShowSoftKeyboard();
                    }
                }
            }

        }

        /// <summary>
        /// Any exception inside is logged and skips the remaining steps, including hiding the
        /// license group and the final height change.
        /// </summary>
        private void frmClientSettings_Load(object sender, EventArgs e)
        {
            try
            {
                if (log.IsDebugEnabled)
                    log.Debug("HomeScreen Settings :: In frmClientSettings");
                // Replaces the 14.25-point designer font of the version label with a 14-point font
                // before the version text is appended.
                Font versionFont = new Font("Tahoma", 14, FontStyle.Regular);
                // Display Information
                lblTabName.Left = lblClientName.Right - 4;
                // The info label is placed 4 pixels left of the caption's right edge; with the
                // designer bounds x 16 and width 118, Right is 134 and the name label starts at
                // 130.
                lblTabName.Text = System.Environment.MachineName;
                string hostName = Dns.GetHostName();
                // Takes the first address the host name resolves to; an empty address list throws
                // and ends the load early through the catch.
                string ipAddress = Dns.Resolve(hostName).AddressList[0].ToString();
                // With the designer bounds x 17 and width 106, Right is 123, so the address starts
                // at 119.
                lblIpAddressInfo.Left = lblIpAddress.Right - 4;
                lblIpAddressInfo.Text = ipAddress;
                // Read the home screen setting from the registry.
                UpdateRegistry ur = new UpdateRegistry();
                lblVersion.Font = versionFont;
                // Appends the version string to the designer text, which ends in a space.
                lblVersion.Text = lblVersion.Text + ur.GetpDocProClientVersion();
                Dictionary<string, object> registryEntries = ur.GetRegistryValues();
                // A null result, meaning the key or value is missing, leaves the port box empty,
                // and Apply will then refuse it as blank.
                txtPortNumber.Text = GetPortNumberFromLocalMachine();
                String dedicatedClient = string.Empty;
                String InstallDedicatedMode = string.Empty;
                // A null dictionary takes the last else branch: non-dedicated with the display
                // options visible.
                if (registryEntries != null)
                {
                    if (registryEntries.ContainsKey("DedicatedClient"))
                    {
                        dedicatedClient = (string)registryEntries["DedicatedClient"];
                    }
                    if (registryEntries.ContainsKey("InstallDedicatedMode"))
                    {
                        InstallDedicatedMode = (string)registryEntries["InstallDedicatedMode"];
                    }
                    // Hide this group only for dedicated client without pen displays
                    if (dedicatedClient != string.Empty)
                    {
                        if (dedicatedClient == "1")
                        {
                            _isDedicated = true;
                            if (log.IsDebugEnabled)
                                log.Debug("HomeScreen Settings :: Dedicated client without Pen Display connection");
                            // Dedicated layout: the display options are hidden, the license group
                            // moves up to their top, and the port box is disabled; the 410 height
                            // is replaced at the end of the load.
                            gbHomeScreenDisplayOptions.Visible = false;
                            gbLicenseKey.Top = gbHomeScreenDisplayOptions.Top;
                            this.Height = 410;
                            txtPortNumber.ReadOnly = true;
                            txtPortNumber.Enabled = false;

                        }
                        else
                        {
                            _isDedicated = false;
                            gbHomeScreenDisplayOptions.Visible = true;
                            if (log.IsDebugEnabled)
                                log.Debug("HomeScreen Settings :: Dedicated or Non-Dedicated client with Pen Display connection");

                            if (registryEntries != null)
                            {
                                // Check for Display-HomeScreen to set Do not display option
                                if (registryEntries.ContainsKey("Display-HomeScreen"))
                                {
                                    string Display_homeScreen = (string)registryEntries["Display-HomeScreen"];
                                    // "0" ticks "do not display" and any other value clears it; a
                                    // missing value leaves the designer default, unchecked.
                                    if (Display_homeScreen == "0")
                                    {
                                        chkDonotDisplayHomeScreen.Checked = true;
                                    }
                                    else
                                    {
                                        chkDonotDisplayHomeScreen.Checked = false;
                                    }
                                }
                                // Check for Minimize-HomeScreen to set Minimize option
                                if (registryEntries.ContainsKey("Minimize-HomeScreen"))
                                {
                                    String Minimize_homeScreen = (String)registryEntries["Minimize-HomeScreen"];
                                    // The minimize flag maps the other way round: only "1" ticks
                                    // the box.
                                    if (Minimize_homeScreen == "1")
                                    {
                                        chkMinimizeHomeScreen.Checked = true;
                                    }
                                    else
                                    {
                                        chkMinimizeHomeScreen.Checked = false;
                                    }
                                }
                            }
                        }
                    }
                    else if (InstallDedicatedMode == "1")
                    {
                        // Same dedicated layout as DedicatedClient "1", chosen here from
                        // InstallDedicatedMode.
                        _isDedicated = true;
                        if (log.IsDebugEnabled)
                            log.Debug("HomeScreen Settings :: Dedicated client without Pen Display connection");
                        gbHomeScreenDisplayOptions.Visible = false;
                        gbLicenseKey.Top = gbHomeScreenDisplayOptions.Top;
                        this.Height = 410;
                        txtPortNumber.ReadOnly = true;
                        txtPortNumber.Enabled = false;
                    }
                    else
                    {
                        // Neither value marks the client as dedicated, so the display options stay
                        // visible and are filled from the stored flags.
                        _isDedicated = false;
                        gbHomeScreenDisplayOptions.Visible = true;
                        if (log.IsDebugEnabled)
                            log.Debug("HomeScreen Settings :: Dedicated or Non-Dedicated client with Pen Display connection");

                        if (registryEntries != null)
                        {
                            // Check for Display-HomeScreen to set Do not display option
                            if (registryEntries.ContainsKey("Display-HomeScreen"))
                            {
                                string Display_homeScreen = (string)registryEntries["Display-HomeScreen"];
                                if (Display_homeScreen == "0")
                                {
                                    chkDonotDisplayHomeScreen.Checked = true;
                                }
                                else
                                {
                                    chkDonotDisplayHomeScreen.Checked = false;
                                }
                            }
                            // Check for Minimize-HomeScreen to set Minimize option
                            if (registryEntries.ContainsKey("Minimize-HomeScreen"))
                            {
                                String Minimize_homeScreen = (String)registryEntries["Minimize-HomeScreen"];
                                if (Minimize_homeScreen == "1")
                                {
                                    chkMinimizeHomeScreen.Checked = true;
                                }
                                else
                                {
                                    chkMinimizeHomeScreen.Checked = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached when GetRegistryValues returned null; both checkboxes then keep
                    // their designer state, unchecked.
                    _isDedicated = false;
                    gbHomeScreenDisplayOptions.Visible = true;
                    if (log.IsDebugEnabled)
                        log.Debug("HomeScreen Settings :: Dedicated or Non-Dedicated client with Pen Display connection");

                    if (registryEntries != null)
                    {
                        // Check for Display-HomeScreen to set Do not display option
                        if (registryEntries.ContainsKey("Display-HomeScreen"))
                        {
                            string Display_homeScreen = (string)registryEntries["Display-HomeScreen"];
                            if (Display_homeScreen == "0")
                            {
                                chkDonotDisplayHomeScreen.Checked = true;
                            }
                            else
                            {
                                chkDonotDisplayHomeScreen.Checked = false;
                            }
                        }
                        // Check for Minimize-HomeScreen to set Minimize option
                        if (registryEntries.ContainsKey("Minimize-HomeScreen"))
                        {
                            String Minimize_homeScreen = (String)registryEntries["Minimize-HomeScreen"];
                            if (Minimize_homeScreen == "1")
                            {
                                chkMinimizeHomeScreen.Checked = true;
                            }
                            else
                            {
                                chkMinimizeHomeScreen.Checked = false;
                            }
                        }
                    }
                }

                if (log.IsDebugEnabled)
                    log.Debug("HomeScreen Settings :: Out frmClientSettings");
                // The password box gets the initial focus.
                txtPassword.Select();
                // The license group is hidden in every case, and the form is cut to 40 pixels
                // below the group's top: 336 + 40 = 376 for non-dedicated, and 200 + 40 = 240 for
                // dedicated, where the group was moved up.
                gbLicenseKey.Visible = false;
                this.Height = gbLicenseKey.Top + 40;
            }
            catch (Exception ex)
            {
                // An exception stops the load early, so the license group can stay visible and the
                // form keeps its designer size.
                if (log.IsDebugEnabled)
                    log.Debug("frmClientSettings :: EXCEPTION :" + ex.Message);
            }
        }

        private void txtPortNumber_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Control characters such as Backspace pass through, and any other non-digit key is
        /// swallowed by setting Handled.
        /// </summary>
        private void txtPortNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Restrict the textbox to accept digits only.
            if (char.IsControl(e.KeyChar) == true)
                return;
            if (char.IsDigit(e.KeyChar) == false)
            {
                e.Handled = true;
                return;
            }

        }

        /// <summary>
        /// Click event for the Apply button 
        /// </summary>
        private void btnHomeScreenOptions_Click(object sender, EventArgs e)
        {
            try
            {
                // The blank check runs before parsing, so an empty box gets its own message
                // instead of the range message.
                if (string.IsNullOrEmpty(txtPortNumber.Text))
                {
                    MessageBox.Show(ERROR_MSG_PORT_NULL_EMPTY, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The text box accepts only digits and control keys and holds at most 5
                // characters, but pasted text is not filtered, so text that is not a number gets
                // the range message too. Zero-padded input such as "08080" parses to 8080 and
                // passes the range check.
                if(!int.TryParse(txtPortNumber.Text.Trim(), out int portNumber) || portNumber <1058 || portNumber >65535)
                {
                    MessageBox.Show(ERROR_MSG_PORT_INVALID, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The flags are reread at click time; if GetRegistryValues returns null, the
                // indexer assignment throws, the outer catch logs it, and the dialog closes
                // without saving anything.
                UpdateRegistry ur = new UpdateRegistry();
                Dictionary<string, object> registryEntries = ur.GetRegistryValues();
                // Set the minimize option in the registry.
                if (chkMinimizeHomeScreen.Checked)
                {
                    _isMinimized = true;
                    // The indexer adds the entry when it is missing or replaces it when present.
                    registryEntries["Minimize-HomeScreen"] = "1";
                }
                else
                {
                    _isMinimized = false;
                    registryEntries["Minimize-HomeScreen"] = "0";
                }
                // Set the Display option in the registry
                if (chkDonotDisplayHomeScreen.Checked)
                {
                    // Stored inverted relative to the checkbox: ticking "do not display" writes
                    // "0".
                    registryEntries["Display-HomeScreen"] = "0";
                }
                else
                {
                    registryEntries["Display-HomeScreen"] = "1";
                }

                // The display flags are written before the port, so they are saved even if the
                // port write fails afterwards.
                ur.SetRegistryValues(registryEntries);
                 // Compared as text against the HKLM value, so "08080" differs from a stored
                 // "8080" and is written as "08080"; a missing stored value also counts as a
                 // change.
                 if(!string.IsNullOrEmpty(txtPortNumber.Text) && !txtPortNumber.Text.Trim().Equals(GetPortNumberFromLocalMachine()))
                 {
                RegistryKey rkey = null;
                string key = "Software\\pDoc Pro Client";
                   
                try
                    {
                         // Writing data to registry.
                        rkey = Registry.LocalMachine.OpenSubKey(key, true);
                        if (rkey == null)
                        {
                            // Creates the application key when it does not exist yet.
                            rkey = Registry.LocalMachine.CreateSubKey(key);
                        }
                        rkey.SetValue("Port Number", txtPortNumber.Text.Trim());
                        rkey.Close();
                        // The flag is set only after SetValue and Close succeed.
                        isPortNumberchanged = true;
                    }
                   
                catch (Exception ex)
                {
                    if (log.IsDebugEnabled)
                        log.Debug("Writing to wow6432Node registry btnHomeScreenOptions :: EXCEPTION = " + ex.Message);	
                    MessageBox.Show("Failed to save the port number. " + ex.Message, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // After a successful write the key was already closed; calling Close again has
                    // no further effect.
                    if (rkey != null)
                        rkey.Close();
                }
                 }

            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug("btnHomeScreenOptions :: EXCEPTION = " + ex.Message);
            }
            // The dialog closes on every path except the two validation returns, including after a
            // logged exception or a failed port write.
            Close();
        }

        /// <summary>
        /// Returns the HKLM "Port Number" string, or null when the key or the value is missing or
        /// an exception is caught; frmClientSettings_Load and the Apply comparison both use it.
        /// </summary>
        public string GetPortNumberFromLocalMachine()
        {
            try
            {
                string key = "Software\\pDoc Pro Client";
                _regKey = null;
                string pNumber = string.Empty;
                // This is always true, since the field was just cleared; the key handle is
                // reopened on each call and closed once the value is read.
                if (_regKey == null)
                {
                    _regKey = Registry.LocalMachine.OpenSubKey(key);
                }
                if (_regKey != null)
                {
                    // The cast expects a string value; another type throws and the catch returns
                    // null.
                    pNumber = (string)_regKey.GetValue("Port Number");
                    _regKey.Close();
                    return pNumber;
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug("GetPortNumberFromLocalMachine :: EXCEPTION :" + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Method to Get the application licence information using the license key.
        /// </summary>
        private void GetApplicationLicenseInfo()
        {
            // HKCU is tried first, and HKLM is used only when the HKCU key exists but has no
            // license value; if the HKCU key is missing, nothing is read.
            try
            {
                if (log.IsDebugEnabled)
                    log.Debug("HOMESCREEN :: frmClientSettings :: In GetApplicationLicenseInfo");
                RegistryKey key = null;

                key = Registry.CurrentUser.OpenSubKey(@"Software\pDoc Pro Client", false);

                if (key != null)
                {
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: GetApplicationLicenseInfo :: Found pDoc Pro Client key in the Current user registry.");

                    if (key.GetValue("License Key") == null)
                    {
                        if (log.IsDebugEnabled)
                            log.Debug("HOMESCREEN :: frmClientSettings :: GetApplicationLicenseInfo :: Unable to find the License Key entry");
                        // If the HKLM key or its value is missing, the line below throws, and the
                        // exception is caught and logged.
                        key = Registry.LocalMachine.OpenSubKey(@"Software\pDoc Pro Client", false);
                    }

                    // read the license key
                    LicenseKey = key.GetValue("License Key").ToString();
                    if (log.IsDebugEnabled)
                        log.Debug("HOMESCREEN :: frmClientSettings :: GetApplicationLicenseInfo :: License key from the registry = " + LicenseKey);

                    // Creating the KSMain object
                    KSMain intersignKeyObj = new KSMainClass();

                    //Create an object for getting license information
                    INTERSIGNLib.Application appObj = null;

                    // An empty stored key leaves the labels unchanged.
                    if (!string.IsNullOrEmpty(LicenseKey))
                    {
                        lblLicenseKey.Text = LicenseKey;
                        //Get the license information based on the license key
                        if (log.IsDebugEnabled)
                            log.Debug("HOMESCREEN :: frmClientSettings :: GetApplicationLicenseInfo :: Before calling GetApplication");  
                        // The licensing object returns the key's application details through the
                        // out parameter; null means no details, and nothing more is shown.
                        intersignKeyObj.GetApplication(LicenseKey, out appObj);
                        if (appObj != null)
                        {
                            if (log.IsDebugEnabled)
                                log.Debug("HOMESCREEN :: frmClientSettings :: GetApplicationLicenseInfo :: Before getting installdate and trial period");  
                            string installDate = appObj.InstallDate;
                            string trialPeriod = (appObj.TrialPeriod).ToString();
                            if (log.IsDebugEnabled)
                                log.Debug("HOMESCREEN :: frmClientSettings :: GetApplicationLicenseInfo :: Install Date = " + installDate);  
                            if (log.IsDebugEnabled)
                                log.Debug("HOMESCREEN :: frmClientSettings :: GetApplicationLicenseInfo :: Trial period = " + trialPeriod);  
                            // A positive trial period gives an expiry date equal to the install
                            // date plus that many days; the install date is parsed day first using
                            // the dd/MM/yyyy short pattern.
                            if (appObj.TrialPeriod > 0)
                            {
                                // creating a date time format object
                                DateTimeFormatInfo dtfi = new DateTimeFormatInfo();
                                // assigning short date pattern
                                dtfi.ShortDatePattern = "dd/MM/yyyy";
                                // converting the string to date
                                DateTime dt = Convert.ToDateTime(installDate, dtfi);
                                // converting expiry period string to double value
                                double idays = Convert.ToDouble(trialPeriod);
                                DateTime amPushed = dt.AddDays(idays);
                                // Formatted with the current culture, so the month abbreviation
                                // follows the user's locale.
                                lblLicenseExpiryInfo.Text = string.Format("{0:MMM d, yyyy}",amPushed);
                            }
                            else if (appObj.TrialPeriod == 0)
                            {
                                // A trial period of zero means no expiry, and the new-key controls
                                // are hidden.
                                lblLicenseExpiryInfo.Text = "NEVER";
                                // Hide Update license key option
                                lblLicenseKey.Text = LicenseKey;
                                lblNewLicenseKey.Visible = false;
                                lblInfo.Visible = false;
                                txtLicenseKey.Visible = false;
                                btnUpdate.Visible = false;
                                // Shrinks the group to 10 pixels below the expiry label: 59 + 21 +
                                // 10 = 90; with the group at top 336, the form height becomes 336
                                // + 90 + 40 = 466.
                                gbLicenseKey.Height = (lblLicenseExpiryInfo.Top + lblLicenseExpiryInfo.Height)+10;
                                this.Height = gbLicenseKey.Top + gbLicenseKey.Height+40;

                            }
                            else
                            {
                                // A negative trial period only shows the key; the expiry label
                                // keeps its previous text.
                                lblLicenseKey.Text = LicenseKey;
                            }
                            if (log.IsDebugEnabled)
                                log.Debug("HOMESCREEN :: frmClientSettings :: GetApplicationLicenseInfo :: License expiry information = " + lblLicenseExpiryInfo.Text);  
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                if (log.IsDebugEnabled)
                    log.Debug("GetApplicationLicenseInfo :: EXCEPTION = " + ex.Message);
            }
        }


        
        /// <summary>
        /// Get KeyBoard Count
        /// </summary>
        /// <returns></returns>
        private int GetKeyboardCount()
        {
            // The number of WMI Win32_Keyboard instances at the moment of the call.
            ManagementClass mngKB = new ManagementClass("Win32_Keyboard");
            ManagementObjectCollection kbdCollection = mngKB.GetInstances();
            return kbdCollection.Count;
        }
        /// <summary>
        /// Builds the path from the drive of the Common Files folder plus a fixed folder path, for
        /// example "C:\Program Files (x86)\Common Files" gives "C:" and then "C:\Program
        /// Files\Common Files\Microsoft Shared\ink\TabTip.exe".
        /// </summary>
        private void ShowSoftKeyboard()
        {
            string cpfilepath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles);
            // A Common Files path with no backslash makes IndexOf return -1, and Substring then
            // throws.
            string cFolder = cpfilepath.Substring(0, cpfilepath.IndexOf("\\"));
            string psFolder = cFolder +"\\Program Files\\Common Files\\Microsoft Shared\\ink";
           string kbFilePath = Path.Combine(psFolder, "TabTip.exe");
            // Starts a new process on every call.
            Process.Start(kbFilePath);
        }
        /// <summary>
        /// Method to update the license key expiry date
        /// </summary>
        /// <param name="sLicenseKey"> license key</param>
        /// <method>Public</method>/// 
        public void UpdateLicensekeyExpiryDate(string sLicenseKey)
        {
            // Start try block to detect errors
            try
            {
                //Creating the KSMain object
                KSMain intersignKeyObj = new KSMainClass();

                //Create an object for getting license information
                INTERSIGNLib.Application appObj = null;

                // Public counterpart of the expiry part of GetApplicationLicenseInfo for a given
                // key. It only sets the expiry label, never reads or writes the registry or
                // changes the layout, and does nothing for a null or empty key.
                if (!string.IsNullOrEmpty(sLicenseKey))
                {
                    //Get the license information based on the license key
                    intersignKeyObj.GetApplication(sLicenseKey, out appObj);
                    if (appObj != null)
                    {
                        string installDate = appObj.InstallDate;
                        string trialPeriod = (appObj.TrialPeriod).ToString();
                        // Positive trial period: the install date, parsed day first, plus the
                        // trial days.
                        if (appObj.TrialPeriod > 0)
                        {
                            // creating a date time format object
                            DateTimeFormatInfo dtfi = new DateTimeFormatInfo();
                            // assigning short date pattern
                            dtfi.ShortDatePattern = "dd/MM/yyyy";
                            // converting the string to date
                            DateTime dt = Convert.ToDateTime(installDate, dtfi);
                            // converting expiry period string to double value
                            double idays = Convert.ToDouble(trialPeriod);
                            DateTime amPushed = dt.AddDays(idays);
                            // Same display format as GetApplicationLicenseInfo, using the current
                            // culture's month abbreviation.
                            lblLicenseExpiryInfo.Text = string.Format("{0:MMM d, yyyy}", amPushed);
                        }
                        else if (appObj.TrialPeriod == 0)
                        {
                            // Zero means no expiry; a negative period leaves the label unchanged.
                            lblLicenseExpiryInfo.Text = "NEVER";
                        }
                    } 
                }
            }
            catch (Exception ex)
            {
                //Show Exception info
                if (log.IsDebugEnabled) log.Debug("UpdateLicensekeyExpiryDate :: EXCEPTION = " + ex.Message);
            }
        }
        #region Property

        /// <summary>
        /// Read by the caller after Close to learn whether the terminate sequence flagged
        /// termination; it stays false if the dialog closed any other way.
        /// </summary>
        public bool IsTerminated
        {
            get { return _isTerminated; }
            set { _isTerminated = value; }
        }

        /// <summary>
        /// Reflects the minimize checkbox only when Apply was clicked; otherwise it keeps the value
        /// it had when the dialog was built or last set by a caller.
        /// </summary>
        public bool IsMinimized
        {
            get { return _isMinimized; }
            set { _isMinimized = value; }
        }

        #endregion
    }
}
