using Foundation;
using AppKit;

namespace MacMBoxExport
{
	[Register("AboutUsDlg")]
	partial class AboutUsDlg
	{
		[Outlet]
		NSTextField ProdNameLabelText { get; set; }

		[Outlet]
		NSButton Sales { get; set; }

		[Outlet]
		NSButton Support { get; set; }

		[Outlet]
		NSTextField Text1 { get; set; }

		[Outlet]
		NSTextField Text2 { get; set; }

		[Outlet]
		NSTextField Text3 { get; set; }

		[Outlet]
		NSButton Website { get; set; }

		[Action("AboutBoxURL1:")]
		partial void AboutBoxURL1(NSObject sender);

		[Action("AboutBoxURL2:")]
		partial void AboutBoxURL2(NSObject sender);

		[Action("AboutBoxURL3:")]
		partial void AboutBoxURL3(NSObject sender);

		[Action("OkButtonClick:")]
		partial void OkButtonClick(NSObject sender);

		void ReleaseDesignerOutlets()
		{
			if (ProdNameLabelText != null)
			{
				ProdNameLabelText.Dispose();
				ProdNameLabelText = null;
			}

			if (Text1 != null)
			{
				Text1.Dispose();
				Text1 = null;
			}

			if (Text2 != null)
			{
				Text2.Dispose();
				Text2 = null;
			}

			if (Text3 != null)
			{
				Text3.Dispose();
				Text3 = null;
			}

			if (Website != null)
			{
				Website.Dispose();
				Website = null;
			}

			if (Support != null)
			{
				Support.Dispose();
				Support = null;
			}

			if (Sales != null)
			{
				Sales.Dispose();
				Sales = null;
			}
		}
	}
}
