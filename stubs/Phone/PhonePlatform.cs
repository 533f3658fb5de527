// Stands in for the phone platform (the Android/iOS heads and the device), which can't be built or
// run here: it initialises Xamarin.Forms as a platform does, and keeps Application.Properties
// between starts in a file of the folder it is started from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace elvoro.Phone
{
    public class PhonePlatform : IPlatformServices, ISystemResourcesProvider, IDeserializer
    {
        public const string PropertiesFile = "elvoro.properties";

        public static void Init()
        {
            var platform = new PhonePlatform();
            Device.PlatformServices = platform;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(platform);
            DependencyService.RegisterSingleton<IDeserializer>(platform);
        }

        public bool IsInvokeRequired { get { return false; } }

        /// <summary>
        /// This is a fixed value: the stub always reports Android, whereas a real platform reports
        /// the one it runs on.
        /// </summary>
        public string RuntimePlatform { get { return Device.Android; } }

        public void BeginInvokeOnMainThread(Action action)
        {
            // The action runs at once on the calling thread, whereas Xamarin.Forms on a device
            // queues it to the UI thread.
            action();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        /// <summary>
        /// The device would open its mail app or browser here; the address is printed instead.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            Console.WriteLine("Handed to the device: " + uri);
        }

        public OSAppTheme RequestedTheme { get { return OSAppTheme.Light; } }

        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }

        /// <summary>
        /// The saved properties, one key=value a line.
        /// </summary>
        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(PropertiesFile))
            {
                foreach (var line in File.ReadAllLines(PropertiesFile))
                {
                    var i = line.IndexOf('=');
                    if (i > 0)
                    {
                        // Values come back as strings, so a property saved with another type
                        // returns as its text, whereas a device platform keeps its type.
                        properties[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                }
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            File.WriteAllLines(PropertiesFile, properties.Select(p => p.Key + "=" + p.Value));
            return Task.CompletedTask;
        }

        public Ticker CreateTicker() { throw new NotImplementedException(); }
        public string GetHash(string input) { throw new NotImplementedException(); }
        public string GetMD5Hash(string input) { throw new NotImplementedException(); }
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) { throw new NotImplementedException(); }
        public Color GetNamedColor(string name) { throw new NotImplementedException(); }
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) { throw new NotImplementedException(); }
        public IIsolatedStorageFile GetUserStoreForApplication() { throw new NotImplementedException(); }
        public void StartTimer(TimeSpan interval, Func<bool> callback) { throw new NotImplementedException(); }
        public void QuitApplication() { throw new NotImplementedException(); }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) { throw new NotImplementedException(); }
    }
}
