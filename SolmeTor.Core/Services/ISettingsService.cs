/*
 * Settings source loaded from a file path or a stream, each in a blocking and a Task-returning
 * form, then read by key as a string, a nullable bool or a nullable int, with HasSetting checking
 * a key first.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SolmeTor.Core.Foundation.Services;
using SolmeTor.Core.Models;

namespace SolmeTor.Core.Services
{
    public interface ISettingsService
    {
        void Connect(string settingsFile, ApplicationInstance applicationInstance);
        Task ConnectAsync(string settingsFile, ApplicationInstance applicationInstance);
        void Connect(Stream dStream, ApplicationInstance applicationInstance);
        Task ConnectAsync(Stream dStream, ApplicationInstance applicationInstance);

        event EventHandler DefaultSettingsLoaded;

        bool HasSetting(string key);

        string GetString(string key);
        bool? GetBool(string key);
        int? GetInt(string key);
    }
}
