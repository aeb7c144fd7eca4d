using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Utilities;
using QUAVORIX.DbUpdate.Shared.Models;
using QUAVORIX.Translation;

namespace QUAVORIX.DbUpdate.Shared.Utils
{
    public static class DbUpdateUtils
    {
        //
        // We have to sort the execution order of the packages so the ones with dependencies are executed at last:
        // 1. We will execute packages that don't have dependencies.
        // 2. For the ones with dependencies, we will execute them after their dependencies and after the fact that they are in the new version
        //    of the package list.
        // 3. If the dependencies are not in the current database version and they are not in the new version of the components, they will not be executed.
        //
        public static List<Database> ReorderPackageExecution(List<ComponentVersion> currentComponentsVersions, List<Database> newVersion,
            out List<ComponentVersion> excludedComponents)
        {
            excludedComponents = new List<ComponentVersion>();

            // Packages whose dependencies are all met go here in input order; the rest are retried
            // in a recursive pass over needAfter.
            var result = new List<Database>();
            var needAfter = new List<Database>();

            foreach (var package in newVersion)
            {
                // Package.Version must parse as System.Version, for example "2.1.0"; an empty or
                // malformed string throws here.
                var packageVersion = new ComponentVersion(package.Package.Name, new Version(package.Package.Version));

                // A package counts as installed when a registered version with the same name is
                // equal or higher, so re-running with the same list skips it.
                var isInstalled = IsComponentVersionInstalled(currentComponentsVersions, packageVersion);
                if (isInstalled) { continue; }
                // The current component version is lower than the one into the filter so it has to be processed
                // Check that all dependencies are satisfied (they have to be either in the new versions list or in the database).
                var allDependenciesSatisfied = true;

                if (package.Package.Dependencies != null)
                {
                    foreach (var dependency in package.Package.Dependencies)
                    {
                        var dependencyVersion = new ComponentVersion(dependency.Name, new Version(dependency.Minver));
                        var installed = IsComponentVersionInstalled(currentComponentsVersions, dependencyVersion);
                        if (installed) { continue; }
                        //if dependency is not already installed, add the package to needAfter list
                        if (!needAfter.Contains(package))
                        {
                            needAfter.Add(package);
                        }
                        allDependenciesSatisfied = false;
                        // One unmet dependency is enough to defer the package, so the remaining
                        // dependencies are not checked in this loop.
                        break;
                    }
                }

                if (allDependenciesSatisfied)
                {
                    // Add the component and register its version as installed
                    result.Add(package);
                    // The caller's list is mutated so that later packages in this pass, and the
                    // recursive pass, see this package as available.
                    currentComponentsVersions.Add(new ComponentVersion(package.Package.Name, new Version(package.Package.Version)));
                }
                else
                {
                    // Exclude the component and its missing dependencies
                    packageVersion.MissingDependencies = new List<ComponentVersion>();
                    // Dependencies is non-null here, because allDependenciesSatisfied can only be
                    // false after the null check above passed.
                    foreach (var dependency in package.Package.Dependencies)
                    {
                        var dependencyVersion = new ComponentVersion(dependency.Name, new Version(dependency.Minver));
                        var installed = IsComponentVersionInstalled(currentComponentsVersions, dependencyVersion);
                        if (installed) { continue; }
                        packageVersion.MissingDependencies.Add(dependencyVersion);
                    }
                    excludedComponents.Add(packageVersion);
                }
            }

            // Recursion stops when a pass defers every package it was given in the same order,
            // since another pass could make no progress.
            if (needAfter.Count != 0 && !ListsAreEqual(newVersion, needAfter))
            {
                // The out list is replaced by the recursive call, so only the exclusions from the
                // deepest pass reach the caller.
                result.AddRange(ReorderPackageExecution(currentComponentsVersions, needAfter, out excludedComponents));
            }

            return result;
        }

        /// <summary>
        /// The comparison is inclusive. For example, an installed 1.2 satisfies a request for 1.0
        /// or 1.2 but not 1.3.
        /// </summary>
        public static bool IsComponentVersionInstalled(List<ComponentVersion> currentComponentsVersions, ComponentVersion packageVersion)
        {
            foreach (var componentVersion in currentComponentsVersions)
            {
                if (componentVersion.Name == packageVersion.Name && packageVersion.Version <= componentVersion.Version)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each row needs "Component" and "CurrentVersion" columns, and the version text must parse
        /// as System.Version.
        /// </summary>
        public static List<ComponentVersion> PrepareCurrentComponentsVersionsList(DataTable componentVersions)
        {
            var currentComponentVersions = new List<ComponentVersion>();

            for (var i = 0; i < componentVersions.Rows.Count; ++i)
            {
                var row = componentVersions.Rows[i];

                var name = SafeConvert.ToString(row["Component"]);
                var currentVersion = SafeConvert.ToString(row["CurrentVersion"]);

                currentComponentVersions.Add(new ComponentVersion(name, new Version(currentVersion)));
            }

            return currentComponentVersions;
        }

        /// <summary>
        /// Order matters: the same items in a different order compare as unequal. Items are
        /// compared with their own Equals.
        /// </summary>
        private static bool ListsAreEqual<T>(List<T> listA, List<T> listB)
        {
            if (listA.Count != listB.Count)
            {
                return false;
            }

            for (var i = 0; i < listA.Count; ++i)
            {
                if (!listA[i].Equals(listB[i]))
                {
                    return false;
                }
            }

            return true;
        }

        // Replaces every value < 0 with 0
        public static Version GetVersionObject(string version)
        {
            Version origVersion = new Version(version);
            // Version reports unset Build and Revision parts as -1. For example, "1.2" becomes
            // "1.2.-1.-1" before the -1 parts are replaced.
            string[] parsedVersion = String.Format("{0}.{1}.{2}.{3}", origVersion.Major, origVersion.Minor, origVersion.Build, origVersion.Revision).Split('.');
            string toReturn = String.Empty;

            for (int i = 0; i < parsedVersion.Length; i++)
            {
                string out_s = parsedVersion[i];
                if (i == 0)
                {
                    toReturn += out_s == "-1" ? "0" : out_s;
                }
                else
                {
                    toReturn += out_s == "-1" ? ".0" : $".{out_s}";
                }
            }

            // The result always has four parts, so "1.2" comes out as 1.2.0.0.
            return new Version(toReturn);
        }

        public static string GetErrorMessage(ComponentVersion[] excludedComponents)
        {
            string errorMessage = String.Empty;
            // An empty array yields an empty message rather than a header with no entries.
            if (excludedComponents.Length == 0)
            {
                return errorMessage;
            }

            // The header text is chosen to agree in number with how many packages were excluded.
            errorMessage = excludedComponents.Length > 1 ? Trl.T("The following database packages were not installed:") : Trl.T("The following database package was not installed:");
            foreach (var excludedComponent in excludedComponents)
            {
                if (excludedComponent.MissingDependencies.Any())
                {
                    errorMessage += excludedComponent.MissingDependencies.Count > 1 ?
                        Trl.T("\r\n- {0}:{1} (missing dependecies: ", excludedComponent.Name, excludedComponent.Version) :
                        Trl.T("\r\n- {0}:{1} (missing dependency: ", excludedComponent.Name, excludedComponent.Version);
                    for (int i = 0; i < excludedComponent.MissingDependencies.Count; i++)
                    {
                        var dependency = excludedComponent.MissingDependencies[i];
                        // Dependency names are comma-separated, with no comma after the last one.
                        errorMessage += i != excludedComponent.MissingDependencies.Count - 1 ? $"{dependency.Name}, " : dependency.Name ?? "";
                    }
                    errorMessage += ")";
                }
                else
                {
                    errorMessage += String.Format("\r\n- {0}:{1}", excludedComponent.Name, excludedComponent.Version);
                }
            }

            return errorMessage;
        }
    }
}
