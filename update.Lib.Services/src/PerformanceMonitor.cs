/*
 * Samples a user-chosen set of Windows performance counters on a background thread about once per
 * second and keeps the latest readings for display in a dashboard. Callers browse what exists
 * through GetCategories, then GetInstances and GetCounters, which both search the category array
 * cached by the last GetCategories call, so that call must come first. StartCounter makes sure the
 * sampling thread is running and then adds a PerformanceMonitorValue to the shared list.
 * MonitorRun reads every entry under a lock on that list, creates its PerformanceCounter on first
 * use, and stores the raw and scaled value. GetValues and StopCounter take the same lock, and
 * Dispose stops the thread before releasing the counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Lib.Services
{
	/// <summary>
	/// Implements a performance monitor service based on CLR performance counters.
	/// </summary>
	[Export(typeof(IPerformanceMonitor), Scope = "update/Application")]
	public class PerformanceMonitor : IPerformanceMonitor, IDisposable
	{
		/// <summary>
		/// This inner class encapsulates a single performance counter configuration and also
		/// keeps track of the data values read from the counter.
		/// </summary>
		private class PerformanceMonitorValue : IPerformanceMonitorValue
		{
			/// <summary>
			/// Initializes a new instance of the PerformanceMonitorValue class.
			/// </summary>
			/// <param name="categoryName">The category name of the performance counter.</param>
			/// <param name="counterName">The name of the performance counter.</param>
			/// <param name="instanceName">The name of the performance counter instance.</param>
			/// <param name="color">The color of the rectangle when rendered in the dashboard.</param>
			public PerformanceMonitorValue(string categoryName, string counterName, string instanceName, string color)
			{
				// The Id is a fresh GUID, so two entries with the same category, counter, instance
				// and color still get different ids, and StopCounter removes exactly the entry
				// whose id it is given.
				Id = Guid.NewGuid().ToString();
				CategoryName = categoryName;
				CounterName = counterName;
				InstanceName = instanceName;
				Color = color;
				// The PerformanceCounter is not opened here; MonitorRun creates it on its first
				// sampling pass, so a wrong category or counter name only shows up there, as a
				// logged error.
				Counter = null;
				Scale = 1;
				ScaledValue = 0;
				Value = 0;
			}

			/// <summary>
			/// Gets a unique identifier of the monitored counter.
			/// </summary>
			public string Id { get; private set; }

			/// <summary>
			/// Gets the category name of the performance counter.
			/// </summary>
			public string CategoryName { get; private set; }

			/// <summary>
			/// Gets the name of the performance counter.
			/// </summary>
			public string CounterName { get; private set; }

			/// <summary>
			/// Gets the name of the performance counter instance.
			/// </summary>
			public string InstanceName { get; private set; }

			/// <summary>
			/// Gets the color of the rectangle when rendered in the dashboard.
			/// </summary>
			public string Color { get; private set; }

			/// <summary>
			/// Gets the performance counter.
			/// </summary>
			public PerformanceCounter Counter { get; set; }

			/// <summary>
			/// Gets or sets the display scale of the performance counter value.
			/// </summary>
			public float Scale { get; set; }

			/// <summary>
			/// Gets or sets the performance counter value with scaling applied.
			/// </summary>
			public int ScaledValue { get; set; }

			/// <summary>
			/// Gets or sets the performance counter value.
			/// </summary>
			public int Value { get; set; }

			/// <summary>
			/// Determines whether the specified Object is equal to the current Object.
			/// </summary>
			/// <param name="obj">The object to compare with the current Object.</param>
			/// <returns> 
			/// true if the specified Object is equal to the current Object; otherwise, false.
			/// </returns>
			public override bool Equals(object obj)
			{
				// Comparing exact runtime types means an instance of a derived type never equals a
				// base instance.
				if (obj == null || this.GetType() != obj.GetType())
				{
					return false;
				}

				PerformanceMonitorValue other = (PerformanceMonitorValue) obj;

				// Equality covers only the four configuration values, not Id or the sampled
				// values, so two separately started entries for the same counter and color compare
				// equal.
				return this.CategoryName == other.CategoryName &&
					this.CounterName == other.CounterName &&
					this.InstanceName == other.InstanceName &&
					this.Color == other.Color;
			}

			/// <summary>
			/// Gets the hash code for the current instance.
			/// </summary>
			/// <returns>The hash code.</returns>
			public override int GetHashCode()
			{
				// Hashes the same four fields that Equals compares, so equal entries always
				// produce equal hash codes.
				return this.CategoryName.GetHashCode() ^ this.CounterName.GetHashCode() ^
					this.InstanceName.GetHashCode() ^ this.Color.GetHashCode();
			}

			/// <summary>
			/// Returns the string representation of the current instance.
			/// </summary>
			/// <returns>A string representation of the current instance.</returns>
			public override string ToString()
			{
				// This text is what MonitorRun writes into its error log entry to identify the
				// failing counter.
				return string.Format(
					"CategoryName: {0}, InstanceName: {1}, CounterName: {2}, Color: {3}",
					CategoryName,
					InstanceName,
					CounterName,
					Color);
			}
		}

		/// <summary>
		/// Pause in milliseconds between sampling passes, and also the idle wait while no counters
		/// are registered.
		/// </summary>
		private const int MonitorFrequency = 1000; // 1000 ms = 1 sec

		/// <summary>
		/// Shared between callers and the monitor thread; iteration and changes take a lock on this
		/// list object itself.
		/// </summary>
		private readonly IList<PerformanceMonitorValue> _monitoredCounters = new List<PerformanceMonitorValue>();
		/// <summary>
		/// Filled by GetCategories and read by GetInstances and GetCounters; it stays null until
		/// GetCategories has succeeded once.
		/// </summary>
		private PerformanceCounterCategory[] _categories;
		/// <summary>
		/// Null means no sampling thread has been started, or Stop has cleared it.
		/// </summary>
		private Thread _monitorThread;

		/// <summary>
		/// Starts the performance monitor service.
		/// </summary>
		public void Start()
		{
			lock (this) // lock is used to make sure that multiple modules don't start the monitor simultaniously
			{
				// A non-null thread counts as started even if it has already ended; StartCounter
				// uses Restart for that case.
				if (_monitorThread != null)
				{
					// Thread is already running
					return;
				}

				_monitorThread = new Thread(MonitorRun);
				_monitorThread.Start();
			}
		}

		/// <summary>
		/// Stops the performance monitor service.
		/// </summary>
		public void Stop()
		{
			lock (this) // lock is used to make sure that multiple modules don't stop the monitor simultaniously
			{
				if (_monitorThread == null || !_monitorThread.IsAlive)
				{
					// Thread is not running - nothing to stop
					return;
				}

				// Thread.Abort raises ThreadAbortException inside MonitorRun, ending its loop
				// wherever it is. The field is then cleared so a later Start can create a new
				// thread.
				_monitorThread.Abort();
				_monitorThread = null;
			}
		}

		/// <summary>
		/// Restarts the performance monitor service.
		/// </summary>
		public void Restart()
		{
			lock (this) // lock is used to make sure that multiple modules don't stop / restart the monitor simultaniously
			{
				// Unlike Start, this always ends with a new thread, and it aborts the old one only
				// when that one is still alive.
				if (_monitorThread != null && _monitorThread.IsAlive)
				{
					// Stop thread
					_monitorThread.Abort();
				}

				// Make sure a new thread is created
				_monitorThread = new Thread(MonitorRun);
				_monitorThread.Start();
			}
		}

		#region IPerformanceMonitor Members

		/// <summary>
		/// Gets all monitored performance counter values.
		/// </summary>
		/// <returns>Collection of monitored performance counter values.</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public IEnumerable<IPerformanceMonitorValue> GetValues()
		{
			lock (_monitoredCounters)
			{
				// ToList copies the list under the lock, so callers can enumerate the copy without
				// holding the lock. The entries themselves are the same objects that the monitor
				// thread keeps updating.
				return _monitoredCounters.ToList();
			}
		}

		/// <summary>
		/// Gets a list of categories of the available counters.
		/// </summary>
		/// <returns>List of category names.</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public IList<string> GetCategories()
		{
			try
			{
				// The fetched categories are cached in the field for later GetInstances and
				// GetCounters calls.
				_categories = PerformanceCounterCategory.GetCategories();
			}
			catch
			{
				// Any failure to read the categories yields an empty list and leaves the cache as
				// it was.
				return new string[] { };
			}

			var result = _categories.Select(category => category.CategoryName).ToList();

			// Sorting keeps the names alphabetical for display.
			result.Sort();

			return result;
		}

		/// <summary>
		/// Gets a list of instances of the specified category.
		/// </summary>
		/// <param name="categoryName">The category name.</param>
		/// <returns>A list of instance names.</returns>
		public IList<string> GetInstances(string categoryName)
		{
			// Looks up the category by exact, case-sensitive name in the cache filled by
			// GetCategories.
			PerformanceCounterCategory category = _categories.FirstOrDefault(c => categoryName.Equals(c.CategoryName));
			string[] instances = category == null ? null : category.GetInstanceNames();

			// An unknown category and a category without instances both give an empty list.
			if (instances == null || instances.Length == 0)
			{
				return new string[] { };
			}

			var result = new List<string>();

			foreach (string instance in instances)
			{
				result.Add(instance);
			}

			result.Sort();

			return result;
		}

		/// <summary>
		/// Gets a list of counters for the given category and instance name.
		/// </summary>
		/// <param name="categoryName">The category name.</param>
		/// <param name="instanceName">The instance name (has to match a valid instance if the category is multi-instance).</param>
		/// <returns>A list of counter names.</returns>
		public IList<string> GetCounters(string categoryName, string instanceName)
		{
			PerformanceCounterCategory category = _categories.FirstOrDefault(c => categoryName.Equals(c.CategoryName));
			PerformanceCounter[] counters = null;

			if (category != null)
			{
				// A null or empty instance name asks for the counters of a single-instance
				// category; otherwise the counters of the named instance are read.
				counters = string.IsNullOrEmpty(instanceName) ? category.GetCounters() : category.GetCounters(instanceName);
			}

			var result = new List<string>();

			if (counters != null)
			{
				result.AddRange(counters.Select(counter => counter.CounterName));
				result.Sort();
			}

			return result;
		}

		/// <summary>
		/// Starts monitoring performance counter.
		/// </summary>
		/// <param name="categoryName">The category name.</param>
		/// <param name="instanceName">The instance name.</param>
		/// <param name="counterName">The counter name.</param>
		/// <param name="color">The color of the display rectangle.</param>
		public void StartCounter(string categoryName, string instanceName, string counterName, string color)
		{
			// The thread is brought up before the entry is added, so a counter is only registered
			// while sampling can run.
			if (_monitorThread == null)
			{
				// Thread is not running - try to start it.
				Start();
			}

			if (_monitorThread == null)
			{
				// If Start failed then there is nothing we can do
				return;
			}

			if (!_monitorThread.IsAlive)
			{
				// Thread is not running - try to restart it
				Restart();
			}

			if (!_monitorThread.IsAlive)
			{
				// If Restart failed then there is nothing else we can do
				return;
			}

			lock (_monitoredCounters)
			{
				// At most ten counters are monitored; further requests are ignored without notice.
				if (_monitoredCounters.Count < 10)
				{
					_monitoredCounters.Add(new PerformanceMonitorValue(categoryName, counterName, instanceName, color));
				}
			}
		}

		/// <summary>
		/// Stops monitoring a performance counter.
		/// </summary>
		/// <param name="id">The id of the previously monitored counter.</param>
		public void StopCounter(string id)
		{
			lock (_monitoredCounters)
			{
				// An unknown id finds nothing and leaves the list unchanged.
				PerformanceMonitorValue monitoredCounter = _monitoredCounters.FirstOrDefault(c => c.Id == id);

				if (monitoredCounter != null)
				{
					_monitoredCounters.Remove(monitoredCounter);
				}
			}
		}

		#endregion

		/// <summary>
		/// The performance counter monitor thread routine.
		/// </summary>
		private void MonitorRun()
		{
			Log log = Log.Current;

			while (_monitorThread.IsAlive)
			{
				if (_monitoredCounters.Count <= 0) // No values being monitored
				{
					// Sleep a bit
					Thread.Sleep(MonitorFrequency);

					continue;
				}

				// Holding the lock for the whole pass keeps StartCounter, StopCounter and
				// GetValues from seeing or changing the list partway through an update.
				lock (_monitoredCounters)
				{
					foreach (PerformanceMonitorValue value in _monitoredCounters)
					{
						try
						{
							// Create performance counter if necessary
							if (value.Counter == null)
							{
								// The final true opens the counter read-only. Because the counter
								// is created only once per entry, NextValue can compare successive
								// samples; for rate counters the first read returns 0.
								value.Counter = new PerformanceCounter(value.CategoryName, value.CounterName, value.InstanceName, true);
							}

							// Read performance counter value
							value.Value = Convert.ToInt32(value.Counter.NextValue());

							// Adjust display scale when necessary, so that the value can be displayed better
							value.Scale = 1;

							// Scale is reset to 1 and cut by tenths until the scaled value is at
							// most 100. For example, a reading of 4500 goes to 450 at 0.1 and then
							// to 45 at 0.01, so ScaledValue is 45. Values of 100 or less keep a
							// scale of 1.
							while (value.Value * value.Scale > 100)
							{
								value.Scale /= 10; // reduce scale
							}

							// The cast truncates toward zero, so a product of 45.6 would be stored
							// as 45.
							value.ScaledValue = (int)(value.Value * value.Scale);
						}
						catch (Exception exception)
						{
							// A failing counter is logged and skipped, leaving its previous values
							// in place and not affecting the other entries. It is tried again on
							// the next pass, and if creating it failed, Counter is still null, so
							// creation is attempted again.
							log.Error(LogFacilities.Default,
								string.Format(CultureInfo.InvariantCulture, "Error in performance monitor {0}: {1}", value, exception.Message));
						}
					}
				}

				// Sleep a bit
				Thread.Sleep(MonitorFrequency);
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Dispose(false) does nothing; only the true path stops sampling and frees the counters.
		/// </summary>
		public void Dispose(bool isDisposing)
		{
			if (isDisposing)
			{
				// The thread is stopped first so that no sampling pass is using a counter while it
				// is being disposed.
				Stop();

				lock (_monitoredCounters)
				{
					_monitoredCounters.ForEach(
						monitoredCounter =>
						{
							if (monitoredCounter.Counter != null)
							{
								monitoredCounter.Counter.Dispose();
							}
						}
					);
				}
			}
		}

		#endregion
	}
}
