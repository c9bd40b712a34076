/*
 * Starts the Windows Forms client by setting up log4net, creating the home screen form and passing
 * it a minimized flag from the first command-line argument. It then reads an encrypted config file
 * beside the executable and hands its tablet display list to PenDisplay to learn whether a pen
 * display is attached. If one is attached and its manufacturer name has the expected prefix,
 * checkDisplayMonitorResolution must pass before the form is shown modally. On a multi-monitor
 * system the form fills that monitor. Any exception raised anywhere in Main is logged and shown in
 * a message box.
 */
using SigUtil;
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace pDocProClientHomeScreen
{
    /// <summary>
    /// Holds the process entry point and the pen display resolution check that Main runs before
    /// showing the form.
    /// </summary>
    static class Program
    {
        #region Log Category
        /// <summary>
        /// Logger named after Program; it writes nothing until XmlConfigurator.Configure runs at
        /// the start of Main.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                #region Log Initialization
                // Runs first so the debug messages later in Main, including the one in the catch
                // block, use the loaded log4net configuration.
                log4net.Config.XmlConfigurator.Configure();
                #endregion

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                HomeScreen hs = new HomeScreen();

                
                // Command-line flags are applied only when the form was not already disposed
                // during construction.
                if (!hs.IsDisposed)
                {
                    //Check whether args has arguments
                    if (args.Length > 0)
                    {
                        //Check if it has the first argument as "True"
                        if (args[0] == "True")
                        {
                            // The comparison is exact and case-sensitive, so "true" or "TRUE" sets
                            // the flag to false, and with no arguments the field keeps whatever
                            // value HomeScreen gave it.
                            hs._isMinimizedArg = true;
                        }
                        else
                            hs._isMinimizedArg = false;
                    }
                }

                //Check if the pen display is connected
                PenDisplay penDisplay = new PenDisplay();
                

                // The config file is looked up in the executable's own folder, not the current
                // working directory.
                string execPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string configFile = execPath + "\\pDocSDKConfig.enc";
                ReadConfig config = new ReadConfig();
                // ReadConfigInfo must run before TabletDisplays is read on the next call, because
                // that list comes from this file.
                config.ReadConfigInfo(configFile, "CONFIG_KEY_PLACEHOLDER");
                

                // pdConnected decides both the _enableTabletDisplay flag and which of the two
                // display branches below runs.
                bool pdConnected = penDisplay.IsPenDisplayConnected(config.TabletDisplays);

                if (log.IsDebugEnabled)
                {
                    log.Debug("HomeScreen Main :: After checking if PenDisplay is connected");
                }

                if (pdConnected)
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("HomeScreen Main :: Pen Display connected"); 
                    }
                    // Set before any check, so it stays true even if the resolution check below
                    // fails and the form is closed.
                    hs._enableTabletDisplay = true;

                    // This number is used both for the resolution check and as the index into
                    // Screen.AllScreens when placing the form.
                    int screenNumber = penDisplay.GetTDMonitorNumber();
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("HomeScreen Main :: Screen Number :" + screenNumber.ToString()); 
                    }

                    string tabletDisplayName = penDisplay.ManfacturerName;

                    #region PD Resolution Validation
                    // If the name is null, empty or lacks the expected prefix, no dialog is shown
                    // at all and Main returns with nothing on screen.
                    if (!string.IsNullOrEmpty(tabletDisplayName))
                    {
                        if (tabletDisplayName.StartsWith("GemView"))
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("HomeScreen Main :: before checking resolution"); 
                            }
                            //Checks PenDisplay monitor's resolution.
                            bool resolutionStatus = checkDisplayMonitorResolution(tabletDisplayName, screenNumber);
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("HomeScreen Main :: after checking resolution"); 
                            }
                            if (resolutionStatus == false)
                            {
                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("The monitor you have selected in the Tablet Display Manager as the Tablet Display is incorrect. Select the correct one and try again."); 
                                }
                                // Close and Exit come before any ShowDialog call, so the form is
                                // never shown and Main simply returns after this branch.
                                hs.Close();
                                Application.Exit();
                            }
                            else
                            {
                                //Show the window on the pen display
                                Screen[] screens = Screen.AllScreens;

                                //If more than one monitor is present, display it on the tablet display.
                                if (screens.Length > 1)
                                {
                                    // Borderless style is set first, and the window is maximized
                                    // only after position and size, so it covers the pen display's
                                    // working area with no frame.
                                    hs.FormBorderStyle = FormBorderStyle.None;
                                    // screenNumber indexes Screen.AllScreens directly, so it must
                                    // be a zero-based index into that array or this throws and the
                                    // outer catch shows the error and ends the program.
                                    hs.Left = screens[screenNumber].WorkingArea.Left;
                                    // Left and Top come from the working area, which leaves out
                                    // the taskbar space on that monitor.
                                    hs.Top = screens[screenNumber].WorkingArea.Top;
                                    //Set the window state to "normal", so that the size properties of the form will be honoured 
                                    hs.WindowState = FormWindowState.Normal;
                                    //Set the start position to "manual", so that the position properties of the form will be honoured                                
                                    hs.StartPosition = FormStartPosition.Manual;
                                    //Set the size to the width/height of the screen                                
                                    hs.Height = screens[screenNumber].WorkingArea.Height;
                                    // Working-area size is set while the state is Normal, so these
                                    // values are used before the form is maximized.
                                    hs.Width = screens[screenNumber].WorkingArea.Width;
                                    //Set the state to maximixed so we don't have any borders                                
                                    hs.WindowState = FormWindowState.Maximized;
                                    //show the window               
                                    hs.ShowDialog();
                                }
                                else
                                {
                                    // With a single screen the form keeps its default border and
                                    // placement.
                                    hs.ShowDialog();
                                }
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("HomeScreen Main :: Pen Display not connected"); 
                    }
                    // Tells HomeScreen there is no tablet display, and the form is then shown with
                    // its default placement.
                    hs._enableTabletDisplay = false;
                    hs.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Exceptions reach the log only when debug logging is on, but the message box
                // below always shows them.
                if (log.IsDebugEnabled)
                {
                    log.Debug("pDocProClient Main :: EXCEPTION :" + ex.Message); 
                }
                // ex.Message is shown to the user with no stack trace. Once the user dismisses the
                // box, Main ends and the application exits.
                MessageBox.Show(ex.Message, "pDoc Pro Client", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #region PD Resolution Validation
        /// <summary>
        /// Returns true only when the monitor's pixel size matches the nominal size named by the
        /// second word of the display name, in either orientation. For example, a name whose second
        /// word is "10" passes at 1280x800 landscape or 800x1280 portrait and fails at any other
        /// size.
        /// </summary>
        private static bool checkDisplayMonitorResolution(string _tabletDisplayName, int _ScreenNumber)
        {
            bool retValue = false;
            try
            {
                // A name without a space makes index 1 out of range. The catch then turns that
                // into false.
                string displaySize = _tabletDisplayName.Split(' ')[1];
                if (displaySize == "10")
                {
                    // Comparing width with height picks the orientation, so the same pair of
                    // numbers is checked in swapped order for portrait. A square screen goes to
                    // the portrait branch.
                    if (Screen.AllScreens[_ScreenNumber].Bounds.Width > Screen.AllScreens[_ScreenNumber].Bounds.Height)
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 1280)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 800)
                            {
                                retValue = true;
                            }

                        }
                    }
                    else
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 1280)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 800)
                            {
                                retValue = true;
                            }
                        }
                    }
                }
                else if (displaySize == "16")
                {
                    if (Screen.AllScreens[_ScreenNumber].Bounds.Width > Screen.AllScreens[_ScreenNumber].Bounds.Height)
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 1366)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 768)
                            {
                                retValue = true;
                            }

                        }
                    }
                    else
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 1366)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 768)
                            {
                                retValue = true;
                            }
                        }
                    }
                }
                else if (displaySize == "7")
                {
                    if (Screen.AllScreens[_ScreenNumber].Bounds.Width > Screen.AllScreens[_ScreenNumber].Bounds.Height)
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 1024)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 600)
                            {
                                retValue = true;
                            }
                        }
                    }
                    else
                    {
                        if (Screen.AllScreens[_ScreenNumber].Bounds.Height == 1024)
                        {
                            if (Screen.AllScreens[_ScreenNumber].Bounds.Width == 600)
                            {
                                retValue = true;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure counts as a failed check, including a screen number outside
                // Screen.AllScreens.
                retValue = false;
            }
            // false makes Main close the form and exit, and true lets it show the form on that
            // monitor.
            return retValue;
        }
        #endregion PD Resolution Validation
    }
}
