using System;
using System.Diagnostics;
using Foundation;
using AppKit;
using CoreGraphics;

namespace MacMBoxExport
{
	public partial class AboutUsDlg : NSViewController
	{
        public AboutUsDlg(IntPtr handle) : base(handle)
		{
		}

        /// <summary>
        /// Controller that presented this dialog. Only OkButtonClick reads it, and a null value
        /// throws there.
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

        public override void ViewWillAppear()
		{
			base.ViewWillAppear();

            try
            {
                ProdNameLabelText.StringValue = Constants.PRODUCTNAMEFORIMAGE1;

                // If View.Window is null this line throws, the remaining labels and button titles
                // stay as loaded from the nib, and the catch below logs the exception.
                View.Window.StandardWindowButton(NSWindowButton.ZoomButton).Hidden = true;
                Text3.StringValue = Constants.ABOUTUS_VERSION;
                Text2.StringValue = Constants.ABOUTUS_COPYRIGHT;
                Website.Title = Constants.ABOUTUS_WEBSITE;
                Support.Title = Constants.ABOUTUS_SUPPORT;
                Sales.Title = Constants.ABOUTUS_SALES;
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in AUD.VWA01");
            }
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();
            // Pins the preferred size to the view's current frame so the presenting controller
            // shows the dialog at its designed size.
            PreferredContentSize = View.Frame.Size;
		}

		public override void ViewWillDisappear()
		{
			base.ViewWillDisappear();
		}

        partial void AboutBoxURL1(NSObject sender)
        {
            try
            {
                Process.Start(Constants.WEBSITEURL);
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in AUD.001 func");
            }
        }

        partial void AboutBoxURL2(NSObject sender)
        {
            try
            {
                Process.Start(Constants.SUPPORTURL);
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in AUD.003 func");
            }
        }

        partial void AboutBoxURL3(NSObject sender)
        {
            try
            {
                Process.Start(Constants.BUYURL);
            }
            catch (Exception ex)
            {
                string strException = string.Format("{0} exception caught", ex);
                Log.WriteErrorLog(" " + strException + " in AUD.002 func");
            }
        }

        partial void OkButtonClick(NSObject sender)
        {
            Presentor.DismissViewController(this);
        }
    }
}
