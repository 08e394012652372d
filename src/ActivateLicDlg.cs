/*
 * Checks an email and license key typed by the user and, on a match, writes an encrypted
 * license-type record into a per-user config file. ViewWillAppear must run before any file work
 * because it builds the config paths under the user profile. ApplyButtonClick compares the
 * upper-cased key with an MD5 hex digest of the email XORed with one of two numeric constants, and
 * the constant that matches picks license type 2 or 3. ActivateLic then creates the config file,
 * or swaps in a new one through a temporary file and a .bkp copy, shows a result alert, raises
 * HideActButton and asks Presentor to dismiss the dialog. Helper methods report failure by
 * returning 1 after an alert or a log entry rather than throwing.
 */
using System;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using Foundation;
using AppKit;
using CoreGraphics;

namespace MacMBoxExport
{
	public partial class ActivateLicDlg : NSViewController
	{
        public ActivateLicDlg(IntPtr handle) : base(handle)
		{
		}

        /// <summary>
        /// Controller that presented this dialog. ActivateLic and OKButtonClick both call
        /// DismissViewController on it, so it must be set before either runs.
        /// </summary>
        private NSViewController _presentor;
        public NSViewController Presentor
        {
            get
            {
                return _presentor;
            }
            set
            {
                _presentor = value;
            }
        }
        /// <summary>
        /// These path fields stay null until ViewWillAppear fills them. CONFIGFILEPATH is the
        /// product folder under the user profile and CONFIGFILENAMEWITHPATH is the main config file
        /// inside it. The file helpers below build every path from CONFIGFILEPATH.
        /// </summary>
        string strConfigBasePath;
        string CONFIGFILEPATH ;
        string CONFIGFILENAMEWITHPATH;

        public override void ViewDidLoad()
		{
			base.ViewDidLoad();
            PreferredContentSize = View.Frame.Size;
		}

        public override void ViewWillAppear()
		{
			base.ViewWillAppear();

            try
            {
                ProdNameLabelText.StringValue = Constants.PRODUCTNAMEFORIMAGE1;

                View.Window.StandardWindowButton(NSWindowButton.ZoomButton).Hidden = true;

                strConfigBasePath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                // Path parts are joined with '/' directly, giving
                // profile/PRODUCTROOTDIR/PRODUCTNAMEDIR, and the config file name is then added
                // under that folder.
                CONFIGFILEPATH = strConfigBasePath + "/" + Constants.PRODUCTROOTDIR + "/" + Constants.PRODUCTNAMEDIR;
                CONFIGFILENAMEWITHPATH = CONFIGFILEPATH + "/" + Constants.CONFIGFILE;
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in ALD.VWA01");
            }

            // When the mode flag equals 2, the product label is made white. This check sits
            // outside the first try block, so it still runs when the path setup above has failed.
            if (Constants.iBKModeG == 2)
            {
                try
                {
                    ProdNameLabelText.TextColor = NSColor.White;
                }
                catch (Exception ex)
                {
                    string strException = string.Format("{0} exception caught", ex);
                    Log.WriteErrorLog(" " + strException + " in ALD.VWA.02");
                }
            }
        }

        public override void AwakeFromNib()
		{
			base.AwakeFromNib();
		}

        /// <summary>
        /// Raised after a successful activation so a subscriber can hide its activate button. It is
        /// a public delegate field rather than an event, so callers can also assign or invoke it
        /// directly.
        /// </summary>
        public EventHandler HideActButton;

        internal void RaiseHideActButton()
        {
            // Event will be null if there are no subscribers
            if (HideActButton != null)
            {
                // Use the () operator to raise the event.
                HideActButton(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the MD5 digest of the bytes as 32 upper-case hex characters, two per byte
        /// through the X2 format, so byte 0x0A becomes "0A". Any exception is logged and produces
        /// an empty string, which callers treat as failure.
        /// </summary>
        public string GetMD5Hash(byte[] byteInput)
        {
            try
            {
                MD5CryptoServiceProvider _md5Provider; //MD5 using MD5CryptoServiceProvider
                byte[] hash;
                StringBuilder chsBuilder;

                _md5Provider = new MD5CryptoServiceProvider(); //instantiating object
                hash = _md5Provider.ComputeHash(byteInput); //computing hash values using MD5CryptoService method
                chsBuilder = new StringBuilder();//retrieve hashed value as StringBuilder object instead of byte

                for (int intIndex = 0; intIndex < hash.Length; intIndex++)
                {
                    chsBuilder.Append(hash[intIndex].ToString("X2"));
                }
                return chsBuilder.ToString();
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in ALD.GHB01");
                return "";
            }
        }

        /// <summary>
        /// Computes the same digest as the byte overload, but over the ASCII encoding of the
        /// string. Encoding.ASCII turns each non-ASCII character into a '?' byte before hashing.
        /// </summary>
        public string GetMD5Hash(string strInput)
        {
            try
            {
                Encoding _ascii;
                byte[] source;

                _ascii = Encoding.ASCII;
                source = _ascii.GetBytes(strInput);

                MD5CryptoServiceProvider _md5Provider; //MD5 using MD5CryptoServiceProvider
                byte[] hash;
                StringBuilder chsBuilder;

                _md5Provider = new MD5CryptoServiceProvider(); //instantiating object
                hash = _md5Provider.ComputeHash(source); //computing hash values using MD5CryptoService method
                chsBuilder = new StringBuilder();//retrieve hashed value as StringBuilder object instead of byte

                for (int intIndex = 0; intIndex < hash.Length; intIndex++)
                {
                    chsBuilder.Append(hash[intIndex].ToString("X2"));
                }
                return chsBuilder.ToString();
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in ALD.GMH01");
                return "";
            }
        }

        /// <summary>
        /// Derives the expected license key for an email. Each UTF-16 character is XORed with
        /// iHashCode cut to 16 bits, the result is UTF-8 encoded, and that buffer is hashed with
        /// MD5. For example, with 923 (0x039B) the character 'a' (0x61) becomes 0x03FA, which UTF-8
        /// encodes as two bytes, so the digest depends on the whole XOR value. A null email throws
        /// here.
        /// </summary>
        public string GetEncryptedEmail(string strEmailAdd, int iHashCode)
        {
            char chrKey = (char)iHashCode;
            int iLength = strEmailAdd.Length;
            char[] patternChar = new char[iLength];
            for (int iLoop = 0; iLoop < iLength; iLoop++)
            {
                patternChar[iLoop] = (char)((strEmailAdd[iLoop]) ^ chrKey);
            }

            byte[] inputBuffer = UTF8Encoding.UTF8.GetBytes(patternChar);
            string strGeneratedHashcode = GetMD5Hash(inputBuffer);
            // An empty digest means GetMD5Hash failed. After the alert an empty string is
            // returned, which ApplyButtonClick can never match because it has already rejected
            // empty keys.
            if (strGeneratedHashcode.Length <= 0)
            {
                NSAlert alert2 = new NSAlert()
                {
                    AlertStyle = NSAlertStyle.Warning,
                    Icon = NSImage.ImageNamed(NSImageName.Caution),
                    MessageText = "Error in product activation.",
                    InformativeText = "ErrorCode003: Error in product activation."
                };
                alert2.RunModal();
                return "";
            }

            return strGeneratedHashcode;
        }

        /// <summary>
        /// Writes license type iLicType into the config file. If no config exists, Config.plist is
        /// written directly. Otherwise a temporary Config1.plist is written first, the old config
        /// is moved to .bkp, and the new file is moved into place, so the old contents are set
        /// aside before the new ones take the main name. Each early return skips the success alert,
        /// HideActButton and dismissal.
        /// </summary>
        public void ActivateLic(int iLicType)
        {
            if (File.Exists(CONFIGFILENAMEWITHPATH) == false)
            {
                // A return value of 1 means creation failed, and CreateNewConfigFileWithLicKey has
                // already shown its own alert.
                if (CreateNewConfigFileWithLicKey(Constants.CONFIGFILE, iLicType) == 1)
                {
                    return;
                }
            }
            else
            {
                if (CreateNewConfigFileWithLicKey("Config1.plist", iLicType) == 0)
                {
                    try
                    {
                        // An earlier backup is removed first because File.Move throws when the
                        // destination file already exists.
                        if (File.Exists(CONFIGFILENAMEWITHPATH + ".bkp"))
                        {
                            File.Delete(CONFIGFILENAMEWITHPATH + ".bkp");
                        }
                    }
                    catch (Exception ex)
                    {
                        string strException = string.Format("{0} exception caught", ex);
                        Log.WriteErrorLog(" " + strException + " in ALD.AL01");
                        return;
                    }

                    // The current config becomes the backup, which frees the main path for the new
                    // file.
                    File.Move(CONFIGFILENAMEWITHPATH, CONFIGFILENAMEWITHPATH + ".bkp");
                    // After the move the main path should be empty, so the temporary file takes
                    // its name. If a file is still there, it is deleted and the config is rebuilt
                    // directly under the main name instead.
                    if (File.Exists(CONFIGFILENAMEWITHPATH) == false)
                    {
                        File.Move(CONFIGFILEPATH + "/Config1.plist", CONFIGFILENAMEWITHPATH);
                    }
                    else
                    {
                        try
                        {
                            File.Delete(CONFIGFILENAMEWITHPATH);
                        }
                        catch (Exception ex)
                        {
                            string strException = string.Format("{0} exception caught", ex);
                            Log.WriteErrorLog(" " + strException + " in ALD.AL02");
                            NSAlert alert34 = new NSAlert()
                            {
                                AlertStyle = NSAlertStyle.Warning,
                                MessageText = "Error",
                                InformativeText = "ErrorCode011: Error in product activation.",
                                Icon = NSImage.ImageNamed(NSImageName.Caution)
                            };
                            alert34.RunModal();
                            return;
                        }

                        if (CreateNewConfigFileWithLicKey(Constants.CONFIGFILE, iLicType) != 0)
                        {
                            NSAlert alert2 = new NSAlert()
                            {
                                AlertStyle = NSAlertStyle.Warning,
                                MessageText = "Error",
                                InformativeText = "ErrorCode007: Error in product activation.",
                                Icon = NSImage.ImageNamed(NSImageName.Caution)
                            };
                            alert2.RunModal();
                            return;
                        }
                    }
                }
            }
            
            // This alert and the dismissal run after any path through the branches above that does
            // not return early.
            NSAlert alert = new NSAlert()
            {
                AlertStyle = NSAlertStyle.Informational,
                MessageText = "Success",
                InformativeText = "Your product activation is successful.",
                Icon = NSImage.ImageNamed(NSImageName.StatusAvailable)
            };
            alert.RunModal();

            this.RaiseHideActButton();
            Presentor.DismissViewController(this);
        }
        
        /// <summary>
        /// Creates strFile in the config folder with its encrypted header line, then appends one
        /// encrypted PType line. Returns 0 on success, and returns 1 after an alert or a logged
        /// exception.
        /// </summary>
        public int CreateNewConfigFileWithLicKey(string strFile, int iLicType)
        {
            try
            {
                if (CreateConfigFile(strFile) == 1)
                {
                    NSAlert alert2 = new NSAlert()
                    {
                        AlertStyle = NSAlertStyle.Warning,
                        MessageText = "Error",
                        InformativeText = "ErrorCode005: Error in product activation.",
                        Icon = NSImage.ImageNamed(NSImageName.Caution)
                    };
                    alert2.RunModal();
                    return 1;
                }

                // iLicType 1, 2 and 3 map to PType:1, PType:2 and PType:3. Any other value leaves
                // strData empty, and that empty string is still passed to Security.Encrypt and
                // appended.
                string strData = "";
                if (iLicType == 1)
                {
                    strData = "PType:1";
                }

                if (iLicType == 2)
                {
                    strData = "PType:2";
                }
                else if (iLicType == 3)
                {
                    strData = "PType:3";
                }
                
                if (AddEntryInToConfigFile(strFile, strData) == 1)
                {
                    NSAlert alert2 = new NSAlert()
                    {
                        AlertStyle = NSAlertStyle.Warning,
                        MessageText = "Error",
                        InformativeText = "ErrorCode006: Error in product activation.",
                        Icon = NSImage.ImageNamed(NSImageName.Caution)
                    };
                    alert2.RunModal();
                    return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in ALD.CNCFWLK01");
                return 1;
            }
        }
        
        /// <summary>
        /// Creates the config folder if needed, then creates or truncates strFileName through
        /// FileMode.Create. It writes one line: PRODUCTNAMEDIR plus " config File", encrypted with
        /// ENC_DEC_KEY. Returns 0 on success and 1 after logging any exception.
        /// </summary>
        public int CreateConfigFile(string strFileName)
        {
            try
            {
                if (Directory.Exists(CONFIGFILEPATH) == false)
                {
                    Directory.CreateDirectory(CONFIGFILEPATH);
                }
                FileStream fs = new FileStream(CONFIGFILEPATH + "/" + strFileName, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter m_streamWriter = new StreamWriter(fs);
                string strTempSave = Security.Encrypt(Constants.PRODUCTNAMEDIR + " config File", Constants.ENC_DEC_KEY);
                m_streamWriter.WriteLine(strTempSave);
                m_streamWriter.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in ALD.CCF01");
                return 1;
            }
            return 0;
        }
        
        public int AddEntryInToConfigFile(string strFileName, string strData)
        {
            try
            {
                // FileMode.Append creates the file if it is missing and places writes at its end,
                // so each call adds one encrypted line after the lines already there.
                FileStream fs = new FileStream(CONFIGFILEPATH + "/" + strFileName, FileMode.Append, FileAccess.Write);
                StreamWriter m_streamWriter = new StreamWriter(fs);
                string strTempSave = Security.Encrypt(strData, Constants.ENC_DEC_KEY);
                m_streamWriter.WriteLine(strTempSave);
                m_streamWriter.Close();
                fs.Close();

            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in ALD.AECF01");
                return 1;
            }
            return 0;
        }
        
        /// <summary>
        /// Decrypts the file line by line and, at the first line containing strDataToRead, returns
        /// that line minus its first strDataToRead.Length characters. For example, searching
        /// "PType:" in "PType:2" gives "2". The result is the value only when the match starts the
        /// line. Returns an empty string when no line matches, and "1" after an alert when opening
        /// or reading fails.
        /// </summary>
        public string ReadEntryFromConfigFile(string strFileName, string strDataToRead)
        {
            string strRetentionPeriod = "";
            try
            {
                FileStream fs = new FileStream(CONFIGFILEPATH + "/" + strFileName, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs);
                string strLine;
                while ((strLine = sr.ReadLine()) != null)
                {
                    string strTempHostName = Security.Decrypt(strLine, Constants.ENC_DEC_KEY);
                    if (strTempHostName.Contains(strDataToRead) == true)
                    {
                        strRetentionPeriod = strTempHostName.Substring(strDataToRead.Length);
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in ALD.REFCF01");
                NSAlert alert2 = new NSAlert()
                {
                    AlertStyle = NSAlertStyle.Warning,
                    Icon = NSImage.ImageNamed(NSImageName.Caution),
                    MessageText = "Error",
                    InformativeText = "Product config file is missing. " + strException
                };
                alert2.RunModal();
                strRetentionPeriod = "1";
            }
            return strRetentionPeriod;
        }

        partial void ApplyButtonClick(NSObject sender)
        {
            try
            {
                // Both fields must be non-empty; each empty case shows its own alert and stops
                // before any key check.
                string strEmail = EmailText.StringValue;
                if (strEmail.Length <= 0)
                {
                    NSAlert alert2 = new NSAlert()
                    {
                        AlertStyle = NSAlertStyle.Warning,
                        Icon = NSImage.ImageNamed(NSImageName.Caution),
                        MessageText = "Error",
                        InformativeText = "Email id is missing. Please enter Email id."
                    };
                    alert2.RunModal();
                    return;
                }

                string strLicKey = LicText.StringValue;
                if (strLicKey.Length <= 0)
                {
                    NSAlert alert2 = new NSAlert()
                    {
                        AlertStyle = NSAlertStyle.Warning,
                        Icon = NSImage.ImageNamed(NSImageName.Caution),
                        MessageText = "Error",
                        InformativeText = "License key is missing. Please enter License key."
                    };
                    alert2.RunModal();
                    return;
                }

                // The key is upper-cased because the hex digest is upper case, so a key typed in
                // any letter case can still match.
                string strUpperLicKey = strLicKey.ToUpper();
                // A match under HASHCODE1 activates type 2 and a match under HASHCODE2 activates
                // type 3. The email is used exactly as typed, so a change of case or a surrounding
                // space gives a different expected key.
                if (GetEncryptedEmail(strEmail, Constants.HASHCODE1) == strUpperLicKey)
                {
                    ActivateLic(2);
                }
                else if (GetEncryptedEmail(strEmail, Constants.HASHCODE2) == strUpperLicKey)
                {
                    ActivateLic(3);
                }
                else
                {
                    NSAlert alert2 = new NSAlert()
                    {
                        AlertStyle = NSAlertStyle.Warning,
                        Icon = NSImage.ImageNamed(NSImageName.Caution),
                        MessageText = "Error",
                        InformativeText = "Wrong Email id or License key. Please enter the correct details."
                    };
                    alert2.RunModal();
                }
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in ALD.ABC01");
            }
        }

        /// <summary>
        /// Closes the dialog without activating; Presentor must be set.
        /// </summary>
        partial void OKButtonClick(NSObject sender)
        {
            Presentor.DismissViewController(this);
        }
    }
}
