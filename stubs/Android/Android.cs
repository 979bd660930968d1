// Stand-in for Android (Mono.Android and the device), which can't run here: just what the screens call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android { public class Resource { public class Layout { public const int SimpleListItem1 = 0x01090003; } } }
namespace Android.OS { public class Bundle { } }
namespace Android.Graphics { }
namespace Android.Text { public class TextChangedEventArgs : EventArgs { } }
namespace Android.Content.PM { public enum ScreenOrientation { Portrait } }
namespace Android.Provider
{
    public class Settings { public class Secure { public const String AndroidId = "ANDROID_ID";
        /// <summary>
        /// Reads an environment variable named after the setting and ignores the resolver, whereas
        /// Android reads the device's secure settings.
        /// </summary>
        public static String GetString(ContentResolver r, String name) => Environment.GetEnvironmentVariable(name); } }
}
namespace Android.Content
{
    public class ContentResolver { }
    public class Context { public ContentResolver ContentResolver; }
    public enum ActivityFlags { ReorderToFront = 1 }
    public class Intent(Context c, Type type) { public Type Type = type; public ActivityFlags Flags;
        public Intent SetFlags(ActivityFlags f) { Flags = f; return this; } }
}
namespace Android.Views
{
    public class View { }
    public enum SoftInput { StateVisible }
    /// <summary>
    /// Does nothing in this stub, whereas Android applies the keyboard mode to the window.
    /// </summary>
    public class Window { public void SetSoftInputMode(SoftInput mode) { } }
}
namespace Android.Widget
{
    public class TextView : View
    {
        String text = "";
        public EventHandler<Text.TextChangedEventArgs> TextChanged;
        /// <summary>
        /// Setting Text raises TextChanged with null arguments, whereas Xamarin passes a
        /// TextChangedEventArgs.
        /// </summary>
        public String Text { get => text; set { text = value; TextChanged?.Invoke(this, null); } }
    }
    public class EditText : TextView { }
    public class Button : TextView { public EventHandler Click; }
    public class ArrayAdapter<T>(Context c, int layout, IList<T> items) : List<Object>(items.Cast<Object>()) { }
    public class AdapterView : View { public class ItemClickEventArgs : EventArgs { public int Position; } }
    public class ListView : AdapterView { public List<Object> Adapter = new(); public EventHandler<ItemClickEventArgs> ItemClick; }
}
namespace Android.App
{
    public class ActivityAttribute : Attribute { public String Label; public Content.PM.ScreenOrientation ScreenOrientation; }
    public class AlertDialog { public class Builder(Context c) { public Builder SetTitle(String t) => this; } }

    public class Activity : Context
    {
        public static List<Activity> Stack = new();
        public Dictionary<String, View> Views = new();
        public String Title;
        public Window Window = new();
        public Activity() => Title = GetType().GetCustomAttribute<ActivityAttribute>()?.Label;
        protected virtual void OnCreate(OS.Bundle b) { }
        public void OnBackPressed() => Stack.Remove(this);
        public T FindViewById<T>(int id) where T : View => Views.GetValueOrDefault(Name("Id", id)) as T;
        static String Name(String type, int id) => typeof(StockCommander.Resource).GetNestedType(type).GetFields().First(f => (int)f.GetValue(null) == id).Name;

        public void StartActivity(Intent i)
        {
            Activity a = i.Flags == ActivityFlags.ReorderToFront ? Stack.Find(x => x.GetType() == i.Type) : null;
            Stack.Remove(a);
            Stack.Add(a ?? (Activity)Activator.CreateInstance(i.Type));
            if (a == null) Stack.Last().OnCreate(null);
        }

        public void SetContentView(int layout)
        {
            // Builds views only for elements that carry an id, read from the layout's XML file,
            // whereas Android inflates the whole compiled layout.
            foreach (XElement e in XDocument.Load(AppContext.BaseDirectory + "Resources/layout/" + Name("Layout", layout) + ".xml").Descendants())
                if (e.Attributes().FirstOrDefault(a => a.Name.LocalName == "id")?.Value[5..] is String id)
                    Views[id] = (View)Activator.CreateInstance(Type.GetType("Android.Widget." + e.Name.LocalName));
        }

        // `Id=text` types, `Id` clicks, `Id N` taps row N.
        public static void Play(String line)
        {
            String[] parts = line.Split(' ', '=');
            View v = Stack.Last().Views[parts[0]];
            if (line.Contains('=')) ((TextView)v).Text = line[(parts[0].Length + 1)..];
            else if (v is ListView l) l.ItemClick(null, new() { Position = Int32.Parse(parts[1]) });
            else ((Button)v).Click(null, null);
        }

        public static void Main(String[] args)
        {
            new Activity().StartActivity(new(null, Type.GetType("StockCommander." + args[0])));
            for (String line = ""; line != null && Stack.Count > 0; line = Console.ReadLine())
            {
                if (line != "") Play(line);
                foreach (Activity a in Stack.TakeLast(1))
                {
                    Console.WriteLine("== " + a.Title);
                    foreach (var (id, v) in a.Views)
                        Console.WriteLine(id + ": " + (v is ListView l ? String.Concat(l.Adapter.Select((r, n) => "\n  " + n + " " + r)) : ((TextView)v).Text));
                }
            }
        }
    }
}
