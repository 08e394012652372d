// Stands in for Xamarin.Mac's AppKit on machines without macOS: only the members MacMBoxExport calls.
// NSApplication.Main is the host: it builds the views of Main.storyboard and shows them in a text window,
// driven by commands on standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	public class NSApplication : NSObject
	{
		static readonly List<NSWindow> windows = new List<NSWindow>();

		public static void Init()
		{
			// Init only empties this stub's window list, whereas Xamarin.Mac's Init sets up the
			// native runtime.
			windows.Clear();
		}

		/// <summary>
		/// Unlike AppKit's event loop, which runs until the app terminates, this returns when
		/// standard input ends or a line reads quit.
		/// </summary>
		public static void Main(string[] args)
		{
			NSStoryboard storyboard = NSStoryboard.FromName("Main", null);
			XElement windowController = storyboard.Find("id", (string)storyboard.Document.Attribute("initialViewController"));
			XElement content = windowController.Descendants("segue").First(s => (string)s.Attribute("kind") == "relationship");
			Show(storyboard.Instantiate(storyboard.Find("id", (string)content.Attribute("destination"))), (string)windowController.Element("window").Attribute("title"));
			Print();
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			{
				Command(line.Trim().Split(' ', 3));
				Print();
			}
		}

		internal static void Show(NSViewController controller, string title)
		{
			controller.View.Window = new NSWindow { Title = title, ContentViewController = controller };
			windows.Add(controller.View.Window);
			controller.ViewWillAppear();
		}

		internal static void Close(NSWindow window)
		{
			windows.Remove(window);
		}

		static void Command(string[] words)
		{
			List<NSView> controls = windows.Last().ContentViewController.View.Subviews;
			int number;
			if (words.Length < 2 || !int.TryParse(words[1], out number) || number < 1 || number > controls.Count || controls[number - 1].Hidden)
			{
				Console.WriteLine("Commands: click N, type N TEXT, quit (N numbers a control of the front window)");
			}
			else if (words[0] == "click" && controls[number - 1] is NSButton button)
			{
				button.Pressed?.Invoke();
			}
			else if (words[0] == "type" && controls[number - 1] is NSTextField field && field.Editable)
			{
				field.StringValue = words.Length > 2 ? words[2] : "";
			}
			else
			{
				Console.WriteLine("Control " + number + " can't be used that way.");
			}
		}

		static void Print()
		{
			NSWindow window = windows.Last();
			Console.WriteLine("== " + window.Title + " ==");
			List<NSView> controls = window.ContentViewController.View.Subviews;
			for (int i = 0; i < controls.Count; i++)
			{
				if (controls[i].Hidden)
				{
					continue;
				}
				NSTextField field = controls[i] as NSTextField;
				string text = field == null ? "(" + ((NSButton)controls[i]).Title + ")" : field.Editable ? "[" + field.StringValue + "]" : field.StringValue;
				Console.WriteLine(" " + (i + 1) + ". " + text);
			}
		}
	}

	public class NSStoryboard : NSObject
	{
		const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		NSStoryboard(XElement document)
		{
			Document = document;
		}

		internal XElement Document { get; }

		public static NSStoryboard FromName(string name, NSBundle storyboardBundleOrNil)
		{
			return new NSStoryboard(XDocument.Load(Path.Combine(AppContext.BaseDirectory, name + ".storyboard")).Root);
		}

		public virtual NSObject InstantiateControllerWithIdentifier(string identifier)
		{
			return Instantiate(Find("storyboardIdentifier", identifier));
		}

		internal XElement Find(string attribute, string value)
		{
			return Document.Descendants().First(e => (string)e.Attribute(attribute) == value);
		}

		// Creates a view controller scene's controller, its view and controls, and joins its outlets, actions and sheet segues.
		internal NSViewController Instantiate(XElement scene)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "Xamarin.Mac"))
				.SelectMany(a => a.GetTypes())
				.First(t => t.GetCustomAttribute<RegisterAttribute>()?.Name == (string)scene.Attribute("customClass"));
			NSViewController controller = (NSViewController)Activator.CreateInstance(type, Members, null, new object[] { IntPtr.Zero }, null);
			controller.Title = (string)scene.Attribute("title");
			var objects = new Dictionary<string, NSObject> { [(string)scene.Attribute("id")] = controller };
			XElement view = scene.Element("view");
			controller.View = new NSView { Frame = Frame(view) };
			foreach (XElement element in view.Element("subviews")?.Elements() ?? Enumerable.Empty<XElement>())
			{
				XElement cell = element.Elements().First(e => (string)e.Attribute("key") == "cell");
				NSView control = element.Name == "button"
					? new NSButton { Title = (string)cell.Attribute("title") }
					: new NSTextField { StringValue = (string)cell.Attribute("title") ?? "", Editable = (string)cell.Attribute("editable") == "YES" };
				control.Frame = Frame(element);
				controller.View.Subviews.Add(control);
				objects[(string)element.Attribute("id")] = control;
				foreach (XElement action in element.Descendants("action"))
				{
					((NSButton)control).Pressed += () => Send(objects[(string)action.Attribute("target")], (string)action.Attribute("selector"), control);
				}
				foreach (XElement segue in element.Descendants("segue").Where(s => (string)s.Attribute("kind") == "sheet"))
				{
					((NSButton)control).Pressed += () =>
					{
						NSViewController destination = Instantiate(Find("id", (string)segue.Attribute("destination")));
						controller.PrepareForSegue(new NSStoryboardSegue((string)segue.Attribute("identifier"), destination), control);
						controller.PresentViewControllerAsSheet(destination);
					};
				}
			}
			foreach (XElement outlet in scene.Descendants("outlet"))
			{
				type.GetProperty((string)outlet.Attribute("property"), Members).SetValue(controller, objects[(string)outlet.Attribute("destination")]);
			}
			controller.AwakeFromNib();
			controller.ViewDidLoad();
			return controller;
		}

		static CGRect Frame(XElement element)
		{
			XElement rect = element.Elements("rect").First(r => (string)r.Attribute("key") == "frame");
			return new CGRect((double)rect.Attribute("x"), (double)rect.Attribute("y"), (double)rect.Attribute("width"), (double)rect.Attribute("height"));
		}

		static void Send(NSObject target, string selector, NSObject sender)
		{
			MethodInfo method = target.GetType().GetMethods(Members).First(m => m.GetCustomAttribute<ActionAttribute>()?.Selector == selector);
			method.Invoke(target, new object[] { sender });
		}
	}

	public class NSStoryboardSegue : NSObject
	{
		internal NSStoryboardSegue(string identifier, NSObject destinationController)
		{
			Identifier = identifier;
			DestinationController = destinationController;
		}

		public string Identifier { get; }

		public NSObject DestinationController { get; }
	}

	public class NSViewController : NSObject
	{
		internal string Title;

		public NSViewController(IntPtr handle) : base(handle)
		{
		}

		public NSView View { get; set; }

		public CGSize PreferredContentSize { get; set; }

		public virtual void ViewDidLoad()
		{
		}

		public virtual void ViewWillAppear()
		{
		}

		public virtual void ViewWillDisappear()
		{
		}

		public virtual void PrepareForSegue(NSStoryboardSegue segue, NSObject sender)
		{
		}

		// The sheet gets a window of its own, which is the front window until it is dismissed.
		public virtual void PresentViewControllerAsSheet(NSViewController viewController)
		{
			NSApplication.Show(viewController, viewController.Title);
		}

		public virtual void DismissViewController(NSViewController viewController)
		{
			viewController.ViewWillDisappear();
			NSApplication.Close(viewController.View.Window);
		}
	}

	public class NSView : NSObject
	{
		internal readonly List<NSView> Subviews = new List<NSView>();

		public CGRect Frame { get; set; }

		public NSWindow Window { get; internal set; }

		public bool Hidden { get; set; }
	}

	public class NSTextField : NSView
	{
		internal bool Editable;

		public string StringValue { get; set; }

		public NSColor TextColor { get; set; }
	}

	public class NSButton : NSView
	{
		internal Action Pressed;

		public string Title { get; set; }
	}

	public enum NSWindowButton
	{
		ZoomButton = 2
	}

	public class NSWindow : NSObject
	{
		internal string Title;
		internal NSViewController ContentViewController;
		NSButton zoomButton;

		public NSButton StandardWindowButton(NSWindowButton button)
		{
			// The kind asked for is ignored and one button is kept per window, unlike AppKit,
			// which gives the close, miniaturize and zoom buttons apart.
			return zoomButton ?? (zoomButton = new NSButton());
		}
	}

	public class NSColor : NSObject
	{
		public static NSColor White { get; } = new NSColor();
	}

	public enum NSImageName
	{
		Caution,
		StatusAvailable
	}

	public class NSImage : NSObject
	{
		public static NSImage ImageNamed(NSImageName name)
		{
			// The name is ignored and a blank image is made on each call, where AppKit gives the
			// named system image.
			return new NSImage();
		}
	}

	public enum NSAlertStyle
	{
		Warning,
		Informational
	}

	public class NSAlert : NSObject
	{
		public NSAlertStyle AlertStyle { get; set; }
		public NSImage Icon { get; set; }
		public string MessageText { get; set; }
		public string InformativeText { get; set; }

		// The host's modal alert: it is printed, and its first button is taken.
		public nint RunModal()
		{
			Console.WriteLine("[" + AlertStyle + "] " + MessageText + ": " + InformativeText);
			return 1000;
		}
	}
}
