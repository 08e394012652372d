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
	}
}
