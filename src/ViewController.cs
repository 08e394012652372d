/*
 * Controller of the main window: before a segue it gives the destination dialog this controller as
 * its presenter. For the activation dialog it also hides the Activate button whenever that dialog
 * raises HideActButton.
 */
using System;
using Foundation;
using AppKit;

namespace MacMBoxExport
{
	public partial class ViewController : NSViewController
	{
		public ViewController(IntPtr handle) : base(handle)
		{
		}

		public override void PrepareForSegue(NSStoryboardSegue segue, NSObject sender)
		{
			base.PrepareForSegue(segue, sender);

			try
			{
				// A segue with any other identifier is passed over without setup.
				switch (segue.Identifier)
				{
					case "AboutUsSegue":
						((AboutUsDlg)segue.DestinationController).Presentor = this;
						break;
					case "ActivateLicSegue":
						ActivateLicDlg activateLicDlg = (ActivateLicDlg)segue.DestinationController;
						activateLicDlg.Presentor = this;
						activateLicDlg.HideActButton += (s, e) => ActivateButton.Hidden = true;
						break;
				}
			}
			catch (Exception ex)
			{
				string strException = string.Format("{0} exception caught", ex);
				Log.WriteErrorLog(" " + strException + " in VC.PFS01");
			}
		}
	}
}
