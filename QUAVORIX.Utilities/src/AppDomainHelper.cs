/*
 * Resolves an assembly the runtime failed to bind by searching the folders of already loaded
 * non-GAC assemblies for a matching DLL. For each new folder it looks for an exact Name.dll, or
 * else a single Name*.dll, and reads that file's identity reflection-only. It then reuses an
 * already loaded assembly with the same full name or loads the file, and accepts it when its
 * version is at least the requested major.minor. AssemblyLocation supplies each folder and yields
 * an empty string for dynamic assemblies or for those whose Location throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Utilities
{
	public static class AppDomainHelper
	{
		/// <summary>Can be used for AssemblyResolve event on AppDomain.CurrentDomain</summary>
		public static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			AssemblyName requestedAssemblyName = new AssemblyName(args.Name);

			// Tracks folders already searched, so each directory is scanned once even when many
			// assemblies share it.
			var knownLocations = new Dictionary<string, bool>();

			string appBaseDirectory = AppDomain.CurrentDomain.BaseDirectory ?? "";
			if (appBaseDirectory.EndsWith(@"\") || appBaseDirectory.EndsWith("/")) appBaseDirectory = appBaseDirectory.Substring(0, appBaseDirectory.Length - 1);

			var assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (var asm in assemblies)
			{
				if (!asm.GlobalAssemblyCache)
				{
					string fileAsm = AssemblyLocation(asm);

					if (!string.IsNullOrEmpty(fileAsm))
					{
						string path = Path.GetDirectoryName(fileAsm) ?? "";
						if (!string.IsNullOrEmpty(path) && !knownLocations.ContainsKey(path) && Directory.Exists(path))
						{
							var matchingFiles = Directory.GetFiles(path, $"{requestedAssemblyName.Name}.dll");

							if (matchingFiles.Length == 0)
							{
								// The fallback wildcard also matches names with a suffix after the
								// assembly name. A file is only used below when exactly one
								// matches, so a folder with several candidates is skipped.
								matchingFiles = Directory.GetFiles(path, $"{requestedAssemblyName.Name}*.dll");
							}

							try
							{
								knownLocations.Add(path, true);

								if (matchingFiles.Length == 1)
								{
									var file = matchingFiles[0];

									var assembliesDesciptors = Assembly.ReflectionOnlyLoadFrom(file);
									// The identity is inspected without loading the file for
									// execution. A wildcard match whose real name differs is
									// skipped.
									if (!string.Equals(assembliesDesciptors.GetName().Name, requestedAssemblyName.Name, StringComparison.OrdinalIgnoreCase)) continue;

									// Reusing a loaded assembly with the same full name avoids
									// loading a second copy of that identity into the domain.
									var alreadyLoadedAssembly = assemblies.FirstOrDefault(aa => aa.FullName == assembliesDesciptors.FullName);

									if (alreadyLoadedAssembly == null) alreadyLoadedAssembly = Assembly.LoadFile(file);

									if (string.IsNullOrEmpty(alreadyLoadedAssembly.FullName)) continue;
									AssemblyName loadedAssemblyName = new AssemblyName(alreadyLoadedAssembly.FullName);

									if (requestedAssemblyName.Version != null && loadedAssemblyName.Version != null)
									{
										// The file is accepted when the requested version is not
										// newer by major.minor. A request for 2.1 returns a file
										// at 2.3 or 3.0, but against 2.0 the search continues.
										// Build and revision numbers are ignored.
										if (requestedAssemblyName.Version.Major < loadedAssemblyName.Version.Major
											|| (requestedAssemblyName.Version.Major == loadedAssemblyName.Version.Major && requestedAssemblyName.Version.Minor <= loadedAssemblyName.Version.Minor))
										{
											Trace.Trc("Requested assembly {0} (version {1}) LOADED from file {2} (version {3})", requestedAssemblyName.Name, requestedAssemblyName.Version, file, loadedAssemblyName.Version);
											return alreadyLoadedAssembly;
										}
									}
									else return alreadyLoadedAssembly; //Cannot check version so we return the choosen assembly
								}
							}
							catch (Exception ex)
							{
								// Any exception on a candidate is logged, and the search moves on
								// to the next folder.
								Trace.LogException(ex);
								//Continue browsing DLLs
							}
						}
					}
				}
			}

			// Returning null tells the runtime the assembly could not be resolved, so the original
			// load failure surfaces.
			return null;
		}
		private static string AssemblyLocation(Assembly assembly)
		{
			try
			{
				return assembly.IsDynamic ? "" : assembly.Location;
			}
			//Catch not implemented exceptions for assemblies that are not DynamicAssemblies,
			//but can't return the location because they are loaded from memory stream (encrypted)
			//We still want to verify if such methods/objects are defined in these assemblies
			catch (Exception) { return ""; }
		}
	}
}
