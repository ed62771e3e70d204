/*
 * Resolves assemblies the runtime cannot find by serving copies embedded as manifest resources in
 * the executing assembly. Attach hooks ResolveAssembly onto the current AppDomain's
 * AssemblyResolve event. Each request first checks a cache of names that already failed, then
 * reuses a loaded assembly with the same simple name and culture. Otherwise it looks up the
 * lowercased name in the resource maps filled by the static constructor. Resources ending in
 * .compressed are inflated in memory before Assembly.Load, and a matching symbol resource is
 * loaded alongside when present.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Globalization;

namespace Costura
{
    static class AssemblyLoader
    {
        /// <summary>
        /// Guards nullCache, since resolve requests can arrive on several threads at once.
        /// </summary>
        static readonly object nullCacheLock = new object();
        /// <summary>
        /// Holds the full requested names that no embedded resource matched; a hit makes
        /// ResolveAssembly return null at once.
        /// </summary>
        static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();

        /// <summary>
        /// Maps a lowercased simple name to its resource name; satellite assemblies use the culture
        /// name as a prefix.
        /// </summary>
        static Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        /// <summary>
        /// Uses the same key form as assemblyNames and maps to a symbol resource loaded together
        /// with the assembly.
        /// </summary>
        static Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        static string CultureToString(CultureInfo culture)
        {
            // A null culture and the invariant culture both give the empty string, so they compare
            // as equal.
            if (culture == null)
            {
                return "";
            }

            return culture.Name;
        }

        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var loadedAssemblies = currentDomain.GetAssemblies();

            foreach (var assembly in loadedAssemblies)
            {
                var assemblyName = assembly.GetName();

                // Matches by simple name and culture only, not version or public key token, so any
                // loaded version satisfies the request.
                if (String.Equals(assemblyName.Name, name.Name, StringComparison.OrdinalIgnoreCase)
                    && String.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.OrdinalIgnoreCase))
                {
                    return assembly;                    
                }
            }

            return null;
        }

        static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];
            int read;
            // Read returns 0 only at the end of the stream, which ends the loop.
            while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                destination.Write(buffer, 0, read);
            }
        }

        static Stream LoadStream(string fullName)
        {
            var currentAssembly = Assembly.GetExecutingAssembly();

            // Inflates the whole deflate stream into a MemoryStream, so the caller gets a stream
            // with a known Length, which ReadStream relies on.
            if (fullName.EndsWith(".compressed"))
            {
                using (var stream = currentAssembly.GetManifestResourceStream(fullName))
                using (var deflateStream = new System.IO.Compression.DeflateStream(stream, System.IO.Compression.CompressionMode.Decompress))
                {
                    var buffer = new MemoryStream();
                    CopyTo(deflateStream, buffer);
                    // Rewinds so the caller reads the inflated bytes from the start.
                    buffer.Position = 0;
                    return buffer;
                }
            }

            return currentAssembly.GetManifestResourceStream(fullName);
        }

        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;

            // A missing entry gives null, which ReadFromEmbeddedResources treats as not embedded.
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }

            return null;
        }

        static byte[] ReadStream(Stream stream)
        {
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);

            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // For example, a request for Foo with culture de becomes the key de.foo, while a
            // neutral request stays foo.
            var assemblyName = requestedAssemblyName.Name.ToLowerInvariant();

            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
                assemblyName = requestedAssemblyName.CultureInfo.Name + "." + assemblyName;

            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, assemblyName))
            {
                if (stream == null)
                    return null;

                assemblyData = ReadStream(stream);
            }

            // The symbol resource is optional; without it the assembly is loaded from its bytes
            // alone.
            using (var stream = LoadStream(symbolNames, assemblyName))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    return Assembly.Load(assemblyData, symbolData);
                }
            }

            return Assembly.Load(assemblyData);
        }

        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            // Checked first, so a name that already failed skips both the loaded-assembly scan and
            // the resource lookup.
            lock (nullCacheLock)
            {
                if (nullCache.ContainsKey(e.Name))
                {
                    return null;
                }
            }

            var name = new AssemblyName(e.Name);

            var existingAssembly = ReadExistingAssembly(name);
            if (existingAssembly != null)
            {
                return existingAssembly;
            }

            var assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, name);

            if (assembly == null)
            {
                lock (nullCacheLock)
                {
                    // Recorded before the retargetable fallback runs, so a repeat request returns
                    // null without calling Assembly.Load again.
                    nullCache[e.Name] = true;
                }

                if ((name.Flags & AssemblyNameFlags.Retargetable) != 0)
                {
                    // This is needed to load retargetable assemblies
                    assembly = Assembly.Load(name);
                }
            }

            return assembly;
        }


        public static void Attach()
        {
            // Exchange returns the old flag value, so only the first call subscribes and the
            // handler is never added twice.
            if (Interlocked.Exchange(ref isAttached, 1) == 1)
                return;

            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }

        static int isAttached;
        /// <summary>
        /// Keys are lowercased simple names, matching the lowercasing in ReadFromEmbeddedResources.
        /// </summary>
        static AssemblyLoader()
        {
            assemblyNames.Add("costura", "costura.costura.dll.compressed");
            assemblyNames.Add("microsoft.threading.tasks", "costura.microsoft.threading.tasks.dll.compressed");
            assemblyNames.Add("microsoft.threading.tasks.extensions.desktop", "costura.microsoft.threading.tasks.extensions.desktop.dll.compressed");
            assemblyNames.Add("microsoft.threading.tasks.extensions", "costura.microsoft.threading.tasks.extensions.dll.compressed");
            assemblyNames.Add("system.threading.tasks", "costura.system.threading.tasks.dll.compressed");
        }
    }
}
