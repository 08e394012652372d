/*
 * Holds the program's shared settings as public static fields, together with three plain data
 * classes. Constants supplies product names, link targets, about-box text, config folder and file
 * names, encryption keys, the two numbers used to derive license keys, IMAP host, domain and port
 * strings, and a display mode flag. These fields are mutable statics, so a change made anywhere is
 * seen by every later reader. ContactsClass holds one contact as string properties, while
 * Tab2Table and Node form trees through child lists and Parent references.
 */
using System;
using Foundation;
using AppKit;

namespace MacMBoxExport
{
    public class Constants
    {
        public Constants()
        {
        }

        /// <summary>
        /// PRODUCTROOTDIR and PRODUCTNAMEDIR are the two folder levels that ActivateLicDlg joins
        /// under the user profile to locate the config file.
        /// </summary>
        public static string PRODUCTROOTDIR = "SyriRa", PRODUCTNAME = "SyriRa MBOX Migrator for Mac v1.0.5", PRODUCTNAMEDEMO = "SyriRa MBOX Migrator for Mac v1.0.5 (Demo)", PRODUCTNAMEDIR = "MBOXConverter";
        public static string PRODUCTNAMEFORIMAGE1 = "SyriRa MBOX Migrator for Mac";
        public static string PRODUCTNAMEFORIMAGE2 = "(c) Copyright 2023 SyriRa. All Rights Reserved";
        public static string FILEEXT = "mbox", CONFIGFILE = "Config.plist";

        public static string WEBSITEURL = "https://www.syrira.example";
        public static string HELPURL = "https://www.syrira.example/mbox/migrator/";
        public static string SUPPORTURL = "https://www.syrira.example/support.html";
        public static string BUYURL = "https://www.syrira.example/mbox/migrator/";
        public static string ABOUTUS_VERSION= "SyriRa MBOX Migrator for Mac Version 1.0.5";
        public static string ABOUTUS_COPYRIGHT = "(c) Copyright 2023 SyriRa";
        public static string ABOUTUS_WEBSITE = "www.syrira.example";
        public static string ABOUTUS_SUPPORT = "support@syrira.example";
        public static string ABOUTUS_SALES = "sales@syrira.example";
        /// <summary>
        /// ENC_DEC_KEY is the key ActivateLicDlg passes to Security.Encrypt and Security.Decrypt
        /// for every config line, so changing it makes existing config files unreadable to
        /// ReadEntryFromConfigFile.
        /// </summary>
        public static string SECURITY_KEY = "YOUR_ENCRYPTION_KEY", ENC_DEC_KEY = "YOUR_ENCRYPTION_KEY";
        public static string STANDARD_PRODUCTNAME = "SyriRa MBOX Migrator for Mac v1.0.5 (Standard)";
        public static string PRO_PRODUCTNAME = "SyriRa MBOX Migrator for Mac v1.0.5 (PRO)";
        
        /// <summary>
        /// Numbers that GetEncryptedEmail XORs into each email character. A key matching HASHCODE1
        /// activates type 2 and one matching HASHCODE2 activates type 3, so changing either makes
        /// previously valid keys stop matching.
        /// </summary>
        public static int HASHCODE1 = 923, HASHCODE2 = 924;
        public static string TAB3_TB_HELP_TEXT = "Thunderbird is not installed on this system. Converted messages will be stored in your selected destination path. Please select the desired destination.";

        public static string GMAIL_HOST = "imap.gmail.com", GMAIL_DOMAIN = "@gmail.com", GMAIL_PORT = "993";
        public static string YAHOO_HOST = "imap.mail.yahoo.com", YAHOO_DOMAIN = "@yahoo.com", YAHOO_PORT = "993";
        public static string OUTLOOK_HOST = "outlook.office365.com", OUTLOOK_DOMAIN = "@outlook.com", OUTLOOK_PORT = "993";
        public static string HOTMAIL_DOMAIN = "@hotmail.com";

        public static int newKeyChar = 0x05;

        /// <summary>
        /// ActivateLicDlg.ViewWillAppear reads this flag and shows a white product label when it
        /// equals 2.
        /// </summary>
        public static int iBKModeG = 1; //1 for Normal Mode, 2 for Dark Mode
    }

    public class ContactsClass
    {
        public ContactsClass()
        {
        }

        public string SNo { get; set; }
        public string FullName { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
        public string JobTitle { get; set; }
        public string WebPageAddress { get; set; }
        public string BusinessAddress { get; set; }
        public string BusinessPhoneNo { get; set; }
        public string HomePhoneNo { get; set; }
        public string BusinessFaxNo { get; set; }
        public string MobilePhoneNo { get; set; }
        public string HomeAddress { get; set; }
    }

    /// <summary>
    /// Tree item with a check State that starts true. An item counts as a group once its child list
    /// is non-empty.
    /// </summary>
    public class Tab2Table : NSObject
    {
        public Tab2Table()
        {
        }

        public string Files{ get; set; } = "";
        public bool State { get; set; } = true;
        public Tab2Table Parent{ get; }
        public bool IsItemGroup => Tab2TableList.Count > 0;
        /// <summary>
        /// Parent is get-only, so only this constructor can set it; the other constructors leave it
        /// null.
        /// </summary>
        public Tab2Table(Tab2Table parent) => Parent = parent;
        public Tab2Table(string title) => Files = title;
        /// <summary>
        /// Sets State on this item and then on every descendant, depth-first; leaf items stop the
        /// recursion.
        /// </summary>
        public void SetStateToChildren(bool state)
        {
            State = state;
            if (IsItemGroup)
            {
                foreach (Tab2Table child in Tab2TableList)
                {
                    child.SetStateToChildren(state);
                }
            }
        }

        public System.Collections.Generic.List<Tab2Table> Tab2TableList = new System.Collections.Generic.List<Tab2Table>();
    }

    /// <summary>
    /// Tree node whose children live in leaf. NodeList reads and replaces that same list, so
    /// HasChildren always reflects whichever list NodeList last set.
    /// </summary>
    public class Node : NSObject
    {
        public Node()
        {
        }

        public Node Parent;
        public string Name { get; set; }
        public string FullName  { get; set; }
		public int itemFlag  { get; set; }
        public Int64 Fid  { get; set; }
		public Int64 Pid { get; set; }
		public int State  { get; set; }
		public int FileIndex  { get; set; }
        public String RootName { get; set; }
        public String SubDir { get; set; }
        public int GFlag { get; set; }
        public System.Collections.Generic.IList<Node> leaf = new System.Collections.Generic.List<Node>();
        public System.Collections.Generic.IList<Node> NodeList
        {
            get { return this.leaf; }
            set { this.leaf = value; }
        }
        public bool HasChildren => this.leaf.Count > 0;

        /// <summary>
        /// Copies each argument into its property. State stays 0 and Parent stays null, because
        /// nothing here sets them.
        /// </summary>
        public Node(string fldname, string FullAddr, string root, Int64 fldid, Int64 fldpid, int flag, int index, string subDir, int GTakeFlag)
        {
            Name = fldname;
			Fid = fldid;
			Pid = fldpid;
			FullName = FullAddr;
			itemFlag = flag;
			FileIndex = index;
            RootName = root;
            SubDir = subDir;
            GFlag = GTakeFlag;
		}
		/// <summary>
		/// Returns Name, so any view or conversion that calls ToString shows Name.
		/// </summary>
		public override string ToString() => Name;
    }
}
