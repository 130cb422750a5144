using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SolmeTor.Core.Services
{
	/// <summary>
	/// Service to read from a settings file.
	/// </summary>
	public class SettingsService : ISettingsService
	{
		/// <summary>
		/// Notify subscribers that data has been loaded fro the settings file.
		/// </summary>
		public event EventHandler DefaultSettingsLoaded;

		/// <summary>
		/// Contains the parsed settings from the file.
		/// </summary>
		protected JObject SettingsDictionary { get; private set; }

		/// <summary>
		/// Connects the settings file and loads the stored values for use.
		/// </summary>
		/// <param name="settingsFile">The path to the file.</param>
		/// <param name="applicationInstance">Not used.</param>
		public virtual void Connect(string settingsFile, ApplicationInstance applicationInstance)
		{
			// FileMode.Open throws if the file is missing. The StreamReader in LoadFromStream
			// closes this stream once it has been read.
			var fs = new FileStream(settingsFile, FileMode.Open);
			LoadFromStream(fs);
		}

		/// <summary>
		/// Connects the settings file and loads the stored values for use.
		/// </summary>
		/// <param name="settingsFile">The path to the file.</param>
		/// <param name="applicationInstance">Not used.</param>
		public virtual async Task ConnectAsync(string settingsFile, ApplicationInstance applicationInstance)
		{
		    // The file is opened on the calling thread, so a missing file throws here before any
		    // work is handed off.
		    var fs = new FileStream(settingsFile, FileMode.Open);

			await LoadFromStreamAsync(fs).ConfigureAwait(false);
		}

		/// <summary>
		/// The StreamReader in LoadFromStream disposes the given stream, so the caller cannot reuse
		/// it afterwards.
		/// </summary>
		public virtual void Connect(Stream dStream, ApplicationInstance applicationInstance)
		{
			LoadFromStream(dStream);
		}

		public virtual async Task ConnectAsync(Stream dStream, ApplicationInstance applicationInstance)
		{
			await LoadFromStreamAsync(dStream).ConfigureAwait(false);
		}

		/// <summary>
		/// Loads the settings file.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Used to load the data from the settings file.</param>
		private void WebClientOnOpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
		{
			// e.Result rethrows a failed or cancelled read, wrapped in TargetInvocationException.
			LoadFromStream(e.Result);
		}

		/// <summary>
		/// Reads from a stream an populates the dictionary with the values.
		/// </summary>
		/// <param name="stream">Data stream to read from.</param>
		protected virtual void LoadFromStream(Stream stream)
		{
			using (var sr = new StreamReader(stream))
			{
				// "as JObject" yields null when the root is an array or a plain value. The getters
				// below then throw NullReferenceException.
				SettingsDictionary = JToken.ReadFrom(new JsonTextReader(sr)) as JObject;
			}
			// Raised only after SettingsDictionary is assigned, so handlers can read settings.
			DefaultSettingsLoaded.Raise(this, true);
		}

		/// <summary>
		/// Reads from a stream an populates the dictionary with the values.
		/// </summary>
		/// <param name="stream">Data stream to read from.</param>
		protected virtual async Task LoadFromStreamAsync(Stream stream)
		{
		    // The read runs on a pool thread, and this source carries its outcome or exception
		    // back to the awaiting caller.
		    var tcs = new TaskCompletionSource<bool>();
		    // The task returned by StartNew is not awaited. An exception from an event handler
		    // after SetResult never reaches the caller.
		    Task.Factory.StartNew(
                () =>
		    	{
		    		try
		    		{
		    			using (var sr = new StreamReader(stream))
		    			{
		    				SettingsDictionary = JToken.ReadFrom(new JsonTextReader(sr)) as JObject;
		    			}
		    			// SetResult can resume the awaiting caller inline, before
		    			// DefaultSettingsLoaded is raised.
		    			tcs.SetResult(true);
		    		}
		    		catch (Exception e)
		    		{
		    			tcs.SetException(e);
		    			// Returning here skips the event when reading fails.
		    			return;
		    		}
		    		DefaultSettingsLoaded.Raise(this, true);
		    	});

		    await tcs.Task.ConfigureAwait(false);

		}

		#region Getting

		/// <summary>
		/// Checks the dictionary for the key.
		/// </summary>
		/// <param name="key">Dictionary key.</param>
		/// <returns>True if the key exists.</returns>
		public bool HasSetting(string key)
		{
			// Throws NullReferenceException until a Connect call has loaded the settings. A
			// missing key gives false.
			return SettingsDictionary[key] != null;
		}

		/// <summary>
		/// Gets the value for the specified key.
		/// </summary>
		/// <param name="key">Key used to find the value.</param>
		/// <returns>The value associated with the specified key. Null if the key does not exist.</returns>
		public string GetString(string key)
		{
			// A missing key or JSON null gives null, and a number or boolean gives its text. An
			// object or array throws ArgumentException.
			return (string)SettingsDictionary[key];
		}

		/// <summary>
		/// Gets the value for the specified key.
		/// </summary>
		/// <param name="key">Key used to find the value.</param>
		/// <returns>The value associated with the specified key. Null if the key does not exist or the value is not a bool.</returns>
		public bool? GetBool(string key)
		{
			var value = SettingsDictionary[key];
			// Only real JSON booleans count, so the string "true" gives null.
			if (value != null && value.Type == JTokenType.Boolean)
			{
				try
				{
					return (bool)value;
				}
				catch
				{
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the value for the specified key.
		/// </summary>
		/// <param name="key">Key used to find the value.</param>
		/// <returns>The value associated with the specified key. Null if the key does not exist or the value is not an int.</returns>
		public int? GetInt(string key)
		{
			var value = SettingsDictionary[key];
			// Only JSON integers count. One outside int range, e.g. 3000000000, overflows on the
			// cast and is returned as null.
			if (value != null && value.Type == JTokenType.Integer)
			{
				try
				{
					return (int)value;
				}
				catch
				{
					return null;
				}
			}
			return null;
		}

		#endregion
	}
}
