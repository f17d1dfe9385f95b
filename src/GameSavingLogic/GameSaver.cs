using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace ManagerGame.GameSavingLogic
{
    /// <summary>
    /// Saves and loads the manager, as XML files in the game's storage container, one file a game.
    /// </summary>
    public static class GameSaver
    {
        private const string ContainerName = "ManagerGame";
        private const string Extension = ".sav";

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(Manager));

        public static void SaveManagerData(StorageDevice device, Manager manager, string gameName)
        {
            using (StorageContainer container = OpenContainer(device))
            using (Stream stream = container.OpenFile(gameName + Extension, FileMode.Create))
            {
                serializer.Serialize(stream, manager);
            }
        }

        /// <summary>
        /// Returns the saved manager, or null when the game can't be read.
        /// </summary>
        public static Manager LoadManagerData(StorageDevice device, string gameName)
        {
            try
            {
                using (StorageContainer container = OpenContainer(device))
                using (Stream stream = container.OpenFile(gameName + Extension, FileMode.Open))
                {
                    return (Manager)serializer.Deserialize(stream);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// The names of the saved games, in order.
        /// </summary>
        public static string[] GetAListOfSavedGameFiles(StorageDevice device)
        {
            using (StorageContainer container = OpenContainer(device))
            {
                string[] files = container.GetFileNames("*" + Extension);
                for (int i = 0; i < files.Length; i++)
                    files[i] = Path.GetFileNameWithoutExtension(files[i]);
                return files;
            }
        }

        private static StorageContainer OpenContainer(StorageDevice device)
        {
            IAsyncResult result = device.BeginOpenContainer(ContainerName, null, null);
            result.AsyncWaitHandle.WaitOne();
            return device.EndOpenContainer(result);
        }
    }
} // End of namespace
