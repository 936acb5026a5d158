using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Examples
{
    // Plays PowerPoint for the add-in rensaLio.Connect (012):
    //   addin <presentation> [control | control=text | control=true|false | caption | wait=<seconds>] ...
    // opens the presentation in the PowerPoint stand-in, loads the add-in by its ProgID from the install
    // folder, connects it (OnConnection, OnStartupComplete, CTPFactoryAvailable), prints its ribbon XML and
    // what the ribbon's getters answer, then acts on the named ribbon controls as a click does: a button's
    // onAction, an edit box's onChange with the text typed, a check box's onAction with its new state.
    // Below version 12 (PowerPoint 2003 / XP) there is no ribbon: it prints the add-in's toolbar and
    // Tools > rensaLio Lite menu instead, and a button's caption clicks that button (Execute).
    // wait=<seconds> lets the windows the add-in opened run that long; at the end the host waits until the
    // add-in's windows are closed, prints the shapes of the slide in the active window (name, type, left, top,
    // width, height), then shuts the add-in down (OnBeginShutdown, OnDisconnection).
    static class AddinVerbs
    {
        static readonly XNamespace Ui = "http://schemas.microsoft.com/office/2006/01/customui";

        public static int Addin(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Examples addin <presentation | new> [control | control=text | caption | wait=<seconds>] ...");
                return 2;
            }
            Application.EnableVisualStyles();
            PowerPoint.Application powerPoint = new PowerPoint.ApplicationClass();
            if (args[1] == "new")
                powerPoint.Presentations.Add();
            else
                powerPoint.Presentations.Open(args[1]);

            object addin = CreateAddin("rensaLio.Connect");
            Array custom = new object[0];
            ((IDTExtensibility2)addin).OnConnection(powerPoint, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            ((IDTExtensibility2)addin).OnStartupComplete(ref custom);
            ((ICustomTaskPaneConsumer)addin).CTPFactoryAvailable(new CTPFactory());

            // PowerPoint 2003 / XP (below 12) has no ribbon: the add-in's toolbar and Tools menu instead
            bool ribbonHost = Double.Parse(powerPoint.Version.Split('.')[0]) >= 12;
            List<CommandBarButton> buttons = null;
            XElement customUI = null;
            if (ribbonHost)
            {
                string xml = ((IRibbonExtensibility)addin).GetCustomUI("Microsoft.PowerPoint.Presentation");
                Console.WriteLine(xml);
                customUI = XElement.Parse(xml);
                RibbonUI ribbon = new RibbonUI();
                ribbon.Invalidated += delegate(string id) { ShowRibbon(addin, customUI, id); };
                Call(addin, (string)customUI.Attribute("onLoad"), ribbon);
                ShowRibbon(addin, customUI, null);
            }
            else
            {
                buttons = ShowCommandBars(powerPoint);
            }

            foreach (string arg in args.Skip(2))
            {
                string[] parts = arg.Split(new[] { '=' }, 2);
                if (parts[0] == "wait")
                {
                    Pump(TimeSpan.FromSeconds(Double.Parse(parts[1])));
                    continue;
                }
                if (!ribbonHost)
                {
                    CommandBarButton button = buttons.FirstOrDefault(b => b.Caption == arg);
                    if (button == null)
                    {
                        Console.Error.WriteLine("no toolbar or menu button " + arg);
                        return 1;
                    }
                    Console.WriteLine("> " + arg);
                    button.Execute();
                    Pump(TimeSpan.FromSeconds(0.5));
                    continue;
                }
                XElement element = customUI.Descendants().FirstOrDefault(e => (string)e.Attribute("id") == parts[0]);
                if (element == null)
                {
                    Console.Error.WriteLine("no ribbon control " + parts[0]);
                    return 1;
                }
                RibbonControl control = new RibbonControl(parts[0], powerPoint.ActivePresentation.Windows[1], (string)element.Attribute("tag"));
                Console.WriteLine("> " + arg);
                if (element.Name.LocalName == "editBox")
                    Call(addin, (string)element.Attribute("onChange"), control, parts.Length > 1 ? parts[1] : "");
                else if (element.Name.LocalName == "checkBox" || element.Name.LocalName == "toggleButton")
                    Call(addin, (string)element.Attribute("onAction"), control, parts.Length > 1 ? Boolean.Parse(parts[1]) : true);
                else
                    Call(addin, (string)element.Attribute("onAction"), control);
                Pump(TimeSpan.FromSeconds(0.5));
            }
            Pump(TimeSpan.Zero);

            // as PowerPoint shows it: the shapes of the slide in the active window
            if (powerPoint.ActivePresentation.Slides.Count > 0)
                foreach (PowerPoint.Shape shape in ((PowerPoint.Slide)powerPoint.ActivePresentation.Windows[1].View.Slide).Shapes)
                    Console.WriteLine("shape " + shape.Name + " " + shape.Type + " " + shape.Left + " " + shape.Top + " " + shape.Width + " " + shape.Height);

            ((IDTExtensibility2)addin).OnBeginShutdown(ref custom);
            ((IDTExtensibility2)addin).OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            return 0;
        }

        // As COM does for a registered .NET add-in: the class with that ProgID in the install folder's assemblies.
        static object CreateAddin(string progId)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                Assembly assembly;
                try { assembly = Assembly.LoadFrom(file); } catch (BadImageFormatException) { continue; }
                Type[] types;
                try { types = assembly.GetExportedTypes(); } catch (Exception) { continue; }
                foreach (Type type in types)
                {
                    ProgIdAttribute attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                    if (attribute != null && attribute.Value == progId)
                        return Activator.CreateInstance(type);
                }
            }
            throw new COMException("The add-in " + progId + " is not registered.");
        }

        // Prints the buttons of the add-in's toolbar and of its Tools > rensaLio Lite menu, with whether each is visible.
        static List<CommandBarButton> ShowCommandBars(PowerPoint.Application powerPoint)
        {
            CommandBarPopup menu = powerPoint.CommandBars["Tools"].Controls.OfType<CommandBarPopup>().Last(popup => popup.Caption == "rensaLio Lite");
            List<CommandBarButton> buttons = new List<CommandBarButton>();
            foreach (var bar in new[] { Tuple.Create("toolbar rensaLio Lite", powerPoint.CommandBars["rensaLio Lite"].Controls), Tuple.Create("Tools > rensaLio Lite", menu.Controls) })
                foreach (CommandBarButton button in bar.Item2)
                {
                    Console.WriteLine(bar.Item1 + " > " + button.Caption + " visible=" + button.Visible);
                    buttons.Add(button);
                }
            return buttons;
        }

        // Prints what the ribbon shows: the answers of the getters and the images it loads.
        static void ShowRibbon(object addin, XElement customUI, string onlyId)
        {
            foreach (XElement element in customUI.Descendants())
            {
                string id = (string)element.Attribute("id");
                if (id == null || (onlyId != null && id != onlyId)) continue;
                RibbonControl control = new RibbonControl(id, null, (string)element.Attribute("tag"));
                foreach (XAttribute attribute in element.Attributes().Where(a => a.Name.LocalName.StartsWith("get")))
                    Console.WriteLine(id + " " + attribute.Name.LocalName + " = " + Show(Call(addin, attribute.Value, control)));
                if (element.Attribute("image") != null)
                    Console.WriteLine(id + " image " + element.Attribute("image").Value + " = " + Show(Call(addin, (string)customUI.Attribute("loadImage"), (string)element.Attribute("image"))));
            }
        }

        static string Show(object value)
        {
            stdole.IPictureDisp picture = value as stdole.IPictureDisp;
            if (picture != null)
                return "picture " + Math.Round(picture.Width * 96 / 2540.0) + "x" + Math.Round(picture.Height * 96 / 2540.0);
            return value == null ? "(null)" : value.ToString();
        }

        static object Call(object addin, string callback, params object[] arguments)
        {
            MethodInfo method = addin.GetType().GetMethod(callback, BindingFlags.Public | BindingFlags.Instance);
            if (method == null) throw new MissingMethodException(addin.GetType().FullName, callback);
            return method.Invoke(addin, arguments);
        }

        // Lets the add-in's windows run: for the given time, then while one of them is open.
        static void Pump(TimeSpan time)
        {
            DateTime end = DateTime.Now + time;
            while (DateTime.Now < end || Application.OpenForms.Cast<Form>().Any(form => form.Visible))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
