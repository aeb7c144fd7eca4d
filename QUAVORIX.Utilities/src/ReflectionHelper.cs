/*
 * Finds concrete classes assignable to a given type by reflection and can create an instance of
 * each with its parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QUAVORIX.Utilities
{
	public static class ReflectionHelper
	{
		public static IEnumerable<T> GetAllClassesInheritingFrom<T>(Assembly[] assemblies = null)
		{
			IEnumerable<T> result;
			try
			{
				// The query is lazy, so every enumeration of the result creates fresh instances.
				result = from r in QUAVORIX.Utilities.ReflectionHelper.GetAllTypesInheritingFrom<T>(assemblies)
				select (T)Activator.CreateInstance(r);
			}
			catch
			{
				result = null;
			}
			return result;
		}

		public static IEnumerable<Type> GetAllTypesInheritingFrom<T>(Assembly[] assemblies = null)
		{
			// With no assemblies given, only the executing assembly, which holds this class, is
			// searched.
			if (assemblies == null)
			{
				assemblies = new Assembly[] { Assembly.GetExecutingAssembly() };
			}
			// Types must have a public parameterless constructor so that Activator.CreateInstance
			// can build them.
			return from a in assemblies
			from t in a.GetTypes()
			where typeof(T).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
			select t;
		}
	}
}
