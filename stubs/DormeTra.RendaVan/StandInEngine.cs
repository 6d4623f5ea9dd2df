// Stand-in for the OCR engine (its COM server is not available here): a plain managed engine with
// the members the wrapper's jobs call. It loads image files for real (System.Drawing), one page per
// frame, reports their size, resolution and pages, rotates and saves page images, keeps documents,
// user zones, settings, form template libraries and classifier projects. It recognises nothing:
// it has no licence members, and a member it does not have (loading a licence, recognition, auto
// zoning, export of results, workflows, form matching, classification) is refused with
// CLASS_E_NOTLICENSED.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace DormeTra.RendaVan
{
	internal static class StandInEngine
	{
		internal const int CLASS_E_NOTLICENSED = unchecked((int)0x80040112);
		const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
		static int lastID;

		/// <summary>Creates the engine (B8465AE6-…) or an image info (1716BF98-…) object.</summary>
		internal static uint CoCreateInstance(Guid clsid, out object pv)
		{
			pv = null;
			if (clsid == new Guid("B8465AE6-2B74-4EC9-94C6-1868EB23072E"))
				pv = StandInProxy.Wrap<IEngine>(new SEngine());
			else if (clsid == new Guid("1716BF98-D89E-45B4-9AF6-53E0CCD35141"))
				pv = StandInProxy.Wrap<IImageInfo>(new SImageInfo());
			return (uint)(pv == null ? REGDB_E_CLASSNOTREG : 0);
		}

		internal static COMException NotLicensed()
		{
			return new COMException("No licence is loaded: the engine refuses this without one.", CLASS_E_NOTLICENSED);
		}

		internal static COMException NotAvailable(string what)
		{
			return new COMException(what + " is not available in the stand-in engine.", StandInProxy.E_NOTIMPL);
		}

		internal static int NextID() { return ++lastID; }

		internal static IEnumerator Each<T>(IEnumerable items)
		{
			return items.Cast<object>().Select(StandInProxy.Wrap<T>).GetEnumerator();
		}
	}

	internal class SEngine : StandInObject
	{
		public SDocuments Documents { get; }
		public SSettingManager SettingManager { get; } = new SSettingManager();
		public SFormTemplateLibraries FormTemplateLibraries { get; } = new SFormTemplateLibraries();
		public SDocumentClassifierProjects DocumentClassifierProjects { get; } = new SDocumentClassifierProjects();

		public SEngine() { Documents = new SDocuments(this); }

		public string SerialNumber { get { return ""; } }
		public SWFDescInfo GetEmptyWFInfo() { return new SWFDescInfo(); }

		public string GetErrorInfo(int Error, out string Name)
		{
			Name = Enum.IsDefined(typeof(RECERR), Error) ? ((RECERR)Error).ToString() : "";
			return Error == StandInEngine.CLASS_E_NOTLICENSED ? StandInEngine.NotLicensed().Message : Name == "" ? "" : Marshal.GetExceptionForHR(Error).Message;
		}
	}

	internal class SDocuments : StandInObject
	{
		readonly List<SDocument> items = new List<SDocument>();
		readonly SEngine engine;

		public SDocuments(SEngine engine) { this.engine = engine; }

		public int Count { get { return items.Count; } }
		public SEngine Engine { get { return engine; } }
		public SDocument get_Item(int Index) { return items[Index]; }
		public SDocument ItemByUniqueID(int UniqueID) { return items.FirstOrDefault(d => d.UniqueID == UniqueID); }
		public IEnumerator GetEnumerator() { return StandInEngine.Each<IDocument>(items); }

		public SDocument Add()
		{
			SDocument document = new SDocument(engine);
			items.Add(document);
			Fire<IDocumentsEvents>(sink => sink.FireDocumentAdded(StandInProxy.Wrap<IDocument>(document), document.UniqueID));
			return document;
		}

		public void Remove(object Item)
		{
			SDocument document = Item as SDocument ?? items[Convert.ToInt32(Item)];
			items.Remove(document);
			Fire<IDocumentsEvents>(sink => sink.FireDocumentRemoved(StandInProxy.Wrap<IDocument>(document), document.UniqueID));
		}
	}

	internal class SDocument : StandInObject
	{
		public int UniqueID { get; } = StandInEngine.NextID();
		public SEngine Engine { get; }
		public SPages Pages { get; }

		public SDocument(SEngine engine)
		{
			Engine = engine;
			Pages = new SPages(this);
		}

		public SWFHandler WFHandler { get { return new SWFHandler(); } }

		/// <summary>Loads each frame of the image file as a page at InsertPos (-1: at the end).</summary>
		public SPage LoadImage(string FileName, int InsertPos, int IMAGEINDEX)
		{
			List<SPage> loaded = new List<SPage>();
			using (System.Drawing.Image image = System.Drawing.Image.FromFile(FileName))
			{
				for (int frame = 0; frame < image.GetFrameCount(FrameDimension.Page); frame++)
				{
					image.SelectActiveFrame(FrameDimension.Page, frame);
					Bitmap bitmap = new Bitmap(image);
					if (image.HorizontalResolution > 0 && image.VerticalResolution > 0)
						bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
					loaded.Add(new SPage(this, bitmap, System.Drawing.Image.GetPixelFormatSize(image.PixelFormat)));
				}
			}
			Pages.Items.InsertRange(InsertPos < 0 ? Pages.Items.Count : InsertPos, loaded);
			return loaded[0];
		}
	}

	internal class SPages : StandInObject
	{
		internal readonly List<SPage> Items = new List<SPage>();
		readonly SDocument document;

		public SPages(SDocument document) { this.document = document; }

		public int Count { get { return Items.Count; } }
		public SDocument Document { get { return document; } }
		public SEngine Engine { get { return document.Engine; } }
		public SPage get_Item(int Index) { return Items[Index]; }
		public IEnumerator GetEnumerator() { return StandInEngine.Each<IPage>(Items); }
	}

	internal class SPage : StandInObject
	{
		public int UniqueID { get; } = StandInEngine.NextID();
		public SDocument Document { get; }
		internal Bitmap Bitmap;
		internal readonly int BitsPerPixel;
		readonly SUserZones userZones = new SUserZones();

		public SPage(SDocument document, Bitmap bitmap, int bitsPerPixel)
		{
			Document = document;
			Bitmap = bitmap;
			BitsPerPixel = bitsPerPixel;
		}

		public SEngine Engine { get { return Document.Engine; } }
		public bool Recognized { get { return false; } }
		public SImage Image { get { return new SImage(this); } }
		public SUserZones UserZones { get { return userZones; } }
		public SCharacters Characters(object OCRZoneIndex, object CellNumber) { return new SCharacters(); }

		public void SaveImage(string FileName, IMF_FORMAT Format, IMAGEINDEX IMAGEINDEX, bool Append)
		{
			string name = Format.ToString();
			ImageFormat format = name.StartsWith("FF_TIF") ? ImageFormat.Tiff : name.StartsWith("FF_BMP") ? ImageFormat.Bmp
				: Format == IMF_FORMAT.FF_PNG ? ImageFormat.Png : Format == IMF_FORMAT.FF_GIF ? ImageFormat.Gif : name.StartsWith("FF_JPG_") ? ImageFormat.Jpeg : null;
			if (format == null || Append)
				throw StandInEngine.NotAvailable("Saving as " + name + (Append ? " (append)" : ""));
			// Through a file of its own: a missing folder is met as such (GDI+ gives a generic error).
			using (System.IO.Stream file = System.IO.File.Create(FileName))
				Bitmap.Save(file, format);
		}
	}

	internal class SImage : StandInObject
	{
		readonly SPage page;

		public SImage(SPage page) { this.page = page; }

		public SImageInfo ImageInfo(IMAGEINDEX Image)
		{
			Bitmap b = page.Bitmap;
			return new SImageInfo { Width = b.Width, Height = b.Height, DPIX = (int)Math.Round(b.HorizontalResolution), DPIY = (int)Math.Round(b.VerticalResolution), BitsPerPixel = page.BitsPerPixel };
		}

		public void Rotate(IMG_ROTATE Rotation)
		{
			switch (Rotation)
			{
				case IMG_ROTATE.ROT_NO: break;
				case IMG_ROTATE.ROT_RIGHT: page.Bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
				case IMG_ROTATE.ROT_DOWN: page.Bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
				case IMG_ROTATE.ROT_LEFT: page.Bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
				default: throw StandInEngine.NotAvailable("Rotating by " + Rotation);
			}
		}
	}

	internal class SImageInfo : StandInObject
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public int DPIX { get; set; }
		public int DPIY { get; set; }
		public int BitsPerPixel { get; set; }
	}

	internal class SUserZones : StandInObject
	{
		readonly List<SUserZone> items = new List<SUserZone>();

		public int Count { get { return items.Count; } }
		public SUserZone get_Item(int Index) { return items[Index]; }

		public SUserZone Add(ZONETYPE Type, int Index)
		{
			SUserZone zone = new SUserZone { Type = Type };
			items.Insert(Index < 0 ? items.Count : Index, zone);
			return zone;
		}
	}

	internal class SUserZone : StandInObject
	{
		readonly List<Rectangle> rects = new List<Rectangle>();

		public ZONETYPE Type { get; set; }
		public int RectCount { get { return rects.Count; } }
		public void AddRect(ref IPRORECT Rect) { rects.Add(new Rectangle(Rect.left, Rect.top, Rect.Width, Rect.Height)); }

		public IPRORECT BoundingRect
		{
			get
			{
				Rectangle r = rects.Count == 0 ? Rectangle.Empty : rects.Aggregate(Rectangle.Union);
				return new IPRORECT { left = r.Left, top = r.Top, Width = r.Width, Height = r.Height };
			}
		}
	}

	/// <summary>The recognised characters: none, as the stand-in recognises nothing.</summary>
	internal class SCharacters : StandInObject
	{
		public int Count { get { return 0; } }
		public IEnumerator GetEnumerator() { return Enumerable.Empty<object>().GetEnumerator(); }
	}

	internal class SWFHandler : StandInObject
	{
	}

	internal class SWFDescInfo : StandInObject
	{
		public int StepCount { get { return 0; } }
	}

	/// <summary>Settings by full name ("Section.Name"), saved to and loaded from an XML file.</summary>
	internal class SSettingManager : StandInObject
	{
		readonly List<SSettingNode> items = new List<SSettingNode>();

		public void SetSettingValue(string FullName, int Index, object SettingValue) { Find(FullName).SetValue(Index, SettingValue); }
		public object GetSettingValue(string FullName, int Index) { return Find(FullName).GetValue(Index); }

		public SSettingNode AddBasicSetting(string FullName, object DefaultValue, STSAPICONSTANTS Flags)
		{
			SSettingNode node = new SSettingNode(FullName, DefaultValue);
			items.Add(node);
			return node;
		}

		SSettingNode Find(string FullName)
		{
			SSettingNode node = items.FirstOrDefault(s => s.FullName == FullName);
			if (node == null)
				throw new COMException("No setting " + FullName + ".", unchecked((int)0x80070057));
			return node;
		}

		/// <summary>Writes all settings (Full) or those that differ from their default, adding to the file (Append).</summary>
		public void Save(string FileName, bool Full, bool Append)
		{
			XElement root = Append && System.IO.File.Exists(FileName) ? XElement.Load(FileName) : new XElement("Settings");
			foreach (SSettingNode s in items.Where(s => Full || !Equals(s.GetValue(0), s.DefaultValue(0))))
			{
				root.Elements("Setting").Where(e => (string)e.Attribute("Name") == s.FullName).Remove();
				root.Add(new XElement("Setting", new XAttribute("Name", s.FullName), new XAttribute("Type", s.Type), Convert.ToString(s.GetValue(0), CultureInfo.InvariantCulture)));
			}
			root.Save(FileName);
		}

		public void Load(string FileName)
		{
			foreach (XElement e in XElement.Load(FileName).Elements("Setting"))
			{
				string name = (string)e.Attribute("Name");
				Type type = SSettingNode.Types[(STSTYPES)Enum.Parse(typeof(STSTYPES), (string)e.Attribute("Type"))];
				object value = Convert.ChangeType(e.Value, type, CultureInfo.InvariantCulture);
				SSettingNode node = items.FirstOrDefault(s => s.FullName == name) ?? AddBasicSetting(name, value, 0);
				node.SetValue(0, value);
			}
		}
	}

	internal class SSettingNode : StandInObject
	{
		internal static readonly Dictionary<STSTYPES, Type> Types = new Dictionary<STSTYPES, Type>
			{ { STSTYPES.INTEGER, typeof(int) }, { STSTYPES.DOUBLE, typeof(double) }, { STSTYPES.BOOL, typeof(bool) }, { STSTYPES.STRING, typeof(string) } };
		readonly object defaultValue;
		object value;

		public SSettingNode(string fullName, object defaultValue)
		{
			FullName = fullName;
			Type = Types.FirstOrDefault(t => t.Value == defaultValue.GetType()).Key;
			if (Type == STSTYPES.NONE)
				throw StandInEngine.NotAvailable("A setting of " + defaultValue.GetType().Name);
			value = this.defaultValue = defaultValue;
		}

		public string FullName { get; private set; }
		public STSTYPES Type { get; private set; }
		public object DefaultValue(int Index) { return defaultValue; }
		public object GetValue(int Index) { return value; }
		public void SetValue(int Index, object Value) { value = Convert.ChangeType(Value, Types[Type], CultureInfo.InvariantCulture); }
	}

	internal class SFormTemplateLibraries : StandInObject
	{
		readonly List<SFormTemplateLibrary> items = new List<SFormTemplateLibrary>();

		public int Count { get { return items.Count; } }

		public SFormTemplateLibrary Add(string Name)
		{
			SFormTemplateLibrary library = new SFormTemplateLibrary { Name = Name };
			items.Add(library);
			return library;
		}
	}

	internal class SFormTemplateLibrary : StandInObject
	{
		public string Name { get; set; }
		public int Count { get { return 0; } }
	}

	internal class SDocumentClassifierProjects : StandInObject
	{
		readonly List<SDocumentClassifierProject> items = new List<SDocumentClassifierProject>();

		public int Count { get { return items.Count; } }

		public SDocumentClassifierProject Add(string Name, object SettingManager)
		{
			SDocumentClassifierProject project = new SDocumentClassifierProject { Name = Name };
			items.Add(project);
			return project;
		}
	}

	internal class SDocumentClassifierProject : StandInObject
	{
		readonly List<SDocumentClassifierClass> classes = new List<SDocumentClassifierClass>();

		public string Name { get; set; }
		public int Count { get { return classes.Count; } }
		public SDocumentClassifierClass get_Item(object Index) { return Index is string ? classes.First(c => c.Name == (string)Index) : classes[Convert.ToInt32(Index)]; }

		public SDocumentClassifierClass Add(string Name)
		{
			SDocumentClassifierClass c = new SDocumentClassifierClass { Name = Name };
			classes.Add(c);
			return c;
		}
	}

	internal class SDocumentClassifierClass : StandInObject
	{
		public string Name { get; set; }
	}
}
