using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Alrizo.ProcessHosting
{
	internal static class Util
	{
		/// <summary>
		/// Internal property "Associated" tells whether the process was previously associated with the system, therefore helps detecting
		/// whether process object was previously "started" or not, and additionally detecting whether the process first started by us or not.
		/// System.Diagnostics.Process object's .Exited event and .HasExited properties are just undefined if process was never started.
		/// It can be used, however, to detect a process object that its process was never "started".
		/// Default implementation of .HasExited getter tries to access the process's handle by Process.SetProcessHandle(..) private method;
		/// and in turn throws InvalidOperationException if the Id of the process is unknown. This method uses reflection to probe already
		/// computed .Associated value and to determine unknown starts of processes
		/// To prevent checks from throwing an exception we have to use internal property to get information about the startup of the process.
		/// </summary>
		public static bool HasExitedSafe(this Process p)
		{
			try
			{
				// A process whose Associated flag is false never had an OS process attached, so it
				// counts as exited without calling HasExited.
				return _associatedProp != null && _associatedProp.PropertyType == typeof(bool) && !(bool)_associatedProp.GetValue(p) || p.HasExited;
			}
			catch (InvalidOperationException) // not yet started
			{
				return true;
			}
		}

		/// <summary>
		/// This is looked up once. If the runtime has no such property the value is null and only
		/// HasExited is used.
		/// </summary>
		private static readonly PropertyInfo _associatedProp = typeof(Process).GetProperty("Associated", BindingFlags.NonPublic | BindingFlags.Instance);

		/// <summary>
		/// This is raised only by the Try overloads called with dumpException set to true.
		/// </summary>
		public static event Action<Exception> OnCatched;

		public static T Try<T>(Func<T> func, Func<Exception, T> valueIfError, bool dumpException = false)
		{
			try
			{
				return func();
			}
			catch (Exception ex)
			{
				if (dumpException) OnCatched?.Invoke(ex);
				return valueIfError(ex);
			}
		}

		public static T Try<T>(Func<T> func, T valueIfError = default, bool dumpException = false)
		{
			try
			{
				return func();
			}
			catch (Exception ex)
			{
				if (dumpException) OnCatched?.Invoke(ex);
				return valueIfError;
			}
		}

		/// <summary>
		/// Returns the caught exception, or null when the action completed.
		/// </summary>
		public static Exception Try(Action action, bool dumpException = false)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				if (dumpException) OnCatched?.Invoke(ex);
				return ex;
			}
			return null;
		}

		/// <summary>
		/// Only the final call runs outside the try block, so its exception always reaches the
		/// caller.
		/// </summary>
		public static void Do(Action action, int attempts, Func<int, int> delay, Func<Exception, bool> toCatch)
		{
			for (int attempt = 0; attempt < attempts - 1; attempt++)
			{
				try
				{
					action();
					return;
				}
				catch (Exception ex) when (toCatch(ex))
				{
					Thread.Sleep(delay(attempt + 1));
				}
			}

			action();
		}

		public static TResult Do<TResult>(Func<TResult> func, int attempts, Func<int, int> delay, Func<Exception, bool> toCatch)
		{
			// Returns on the first success. With attempts = 3 there are two guarded tries, each
			// followed by a sleep of delay(1) or delay(2) on a filtered failure, and then one
			// unguarded try. With attempts <= 1, func runs once unguarded.
			for (int attempt = 0; attempt < attempts - 1; attempt++)
			{
				try
				{
					return func();
				}
				catch (Exception ex) when (toCatch(ex))
				{
					Thread.Sleep(delay(attempt + 1));
				}
			}

			return func();
		}

		public static IEnumerable<T> Append<T>(this IEnumerable<T> sequence, T element, bool ignoreIfDefault = false)
		{
			// Only null is skipped. A value type's default such as 0 is still added, because
			// Equals(0, null) is false.
			if (ignoreIfDefault && object.Equals(element, null))
			{
				return sequence;
			}
			return sequence.Concat(new T[] { element });
		}

		public static IEnumerable<T> Prepend<T>(this IEnumerable<T> sequence, T element, bool ignoreIfDefault = false)
		{
			if (ignoreIfDefault && object.Equals(element, null))
			{
				return sequence;
			}
			return new T[] { element }.Concat(sequence);
		}
	}
}
