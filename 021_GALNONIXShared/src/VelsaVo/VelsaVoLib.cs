namespace GALNONIX.Shared.VelsaVo
{
    /// <summary>
    /// Velsavo data store
    /// </summary>
    public static class VelsaVoLib
    {
        /// <summary>
        /// The trailing backslash makes this a folder name when combined with LocalApplicationData.
        /// </summary>
        private const string BaseFolder = @"VelsaVo\";
        private const string FolderNameConfig = "Config";
        private const string FolderNameDebug = "Debug";
        private const string FolderNameTemp = "Temp";
        private const string FolderNameCache = "Cache";

        public static DirectoryInfo? ProfileFolder { get; private set; }

        public static DirectoryInfo? AppFolder { get; private set; }

        /// <summary>
        /// Static constructor that then properly configures the folders.
        /// </summary>
        static VelsaVoLib()
        {
            // Just default to having current user local app data.
            // This works well enough for non-shared apps.
            ProfileFolder = SetProfileFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BaseFolder));
        }

        /// <summary>
        /// Gets the default profile folder.  Does not create it since this could be app specific
        /// </summary>
        /// <returns>the default profile folder</returns>
        public static DirectoryInfo DefaultProfileFolder()
        {
            return new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), BaseFolder));
        }

        /// <summary>
        /// Used to set/create the VelsaVo profile folder. Usually C:\Users\user\AppData\Local\VelsaVo.
        /// You can have a shared folder, for example to support roaming across multiple computers.
        /// The sub-folders are created automatically if they do not exist.
        /// </summary>
        /// <param name="name">name of the VelsaVo profile folder</param>
        /// <param name="create">set to false to not create the folders if they don't already exist</param>
        /// <exception cref="DirectoryNotFoundException">throws if unable to create folders</exception>
        /// <returns>the profile folder</returns>
        public static DirectoryInfo SetProfileFolder(string name, bool create = true)
        {
            // Create is skipped when create is false, so an existing folder is required in that
            // case.
            var folder = new DirectoryInfo(name);
            if (create)
            {
                folder.Create();
            }

            // Exists is checked after Create so a failed or skipped creation throws instead of
            // leaving ProfileFolder pointing at a missing folder.
            if (folder.Exists)
            {
                // ProfileFolder is only replaced once the folder is known to exist; on failure the
                // previous value stays.
                ProfileFolder = folder;
                // All four sub-folders are created on every call, even when create is false for
                // the profile folder itself.
                CreateSubFolder(ProfileFolder, FolderNameConfig);
                CreateSubFolder(ProfileFolder, FolderNameDebug);
                CreateSubFolder(ProfileFolder, FolderNameTemp);
                CreateSubFolder(ProfileFolder, FolderNameCache);
            }
            else
            {
                throw new DirectoryNotFoundException(folder.FullName);
            }

            return folder;
        }

        /// <summary>
        /// Sets the AppFolder under the ProfileFolder.  When appName is null the AppFolder
        /// is left unchanged and the ProfileFolder is returned instead.
        /// </summary>
        /// <param name="appName">name of app folder or null </param>
        /// <param name="create">false to just return folder name</param>
        /// <exception cref="DirectoryNotFoundException">if cannot create folder</exception>
        /// <returns>AppFolder</returns>
        public static DirectoryInfo? SetAppFolder(string? appName, bool create = true)
        {
            // A null appName leaves AppFolder as it was and hands back the profile folder instead.
            if (appName != null)
            {
                // ProfileFolder is set by the static constructor, so it is assumed non-null here.
                var folder = new DirectoryInfo(Path.Combine(ProfileFolder!.FullName, appName));
                if (create)
                {
                    folder.Create();
                }

                if (folder.Exists)
                {
                    AppFolder = folder;
                    // Only a Config sub-folder is made under the app folder; Debug, Temp and Cache
                    // stay shared in the profile folder.
                    CreateSubFolder(AppFolder, FolderNameConfig);
                }
                else
                {
                    throw new DirectoryNotFoundException(folder.FullName);
                }

                return folder;
            }
            else
            {
                return ProfileFolder;
            }
        }

        /// <summary>
        /// Creates a child folder under a parent
        /// </summary>
        /// <param name="parent">parent folder</param>
        /// <param name="folderName">new folder under the parent</param>
        /// <returns>the child folder</returns>
        /// <exception cref="DirectoryNotFoundException">if cannot create folder</exception>
        public static DirectoryInfo CreateSubFolder(DirectoryInfo parent, string folderName)
        {
            var folder = new DirectoryInfo(Path.Combine(parent.FullName, folderName));
            // Create does nothing when the folder already exists, so calling this repeatedly is
            // allowed.
            folder.Create();
            // The DirectoryInfo is refreshed by Create, so Exists reflects the folder just made.
            if (!folder.Exists)
            {
                throw new DirectoryNotFoundException(folder.FullName);
            }

            return folder;
        }

        /// <summary>
        /// Returns a config folder file name under the current profile path.
        /// This does not create the file.
        /// </summary>
        /// <param name="name">file name without extension</param>
        /// <param name="extension">file extension</param>
        /// <returns>the config file</returns>
        /// <exception cref="ArgumentNullException">if name is null or empty</exception>
        public static FileInfo ConfigFile(string name, string extension = "config")
        {
            // An empty name would give a file named only ".config", so it is rejected along with
            // null.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            // For name "radio" this gives ProfileFolder\Config\radio.config; the file itself is
            // never created.
            return new FileInfo(Path.Combine(ProfileFolder!.FullName, $"{FolderNameConfig}", $"{name}.{extension}"));
        }

        /// <summary>
        /// Returns the app config file where the app's non-shared data should be stored.
        /// But hosted apps might need a shared file.   That config would go the the ConfigFile folder.
        /// By using the app config folder apps do not disturb each other.
        /// </summary>
        /// <param name="name">file name without extension</param>
        /// <param name="extension">file extension</param>
        /// <returns>the app config file</returns>
        /// <exception cref="ArgumentNullException">if name is null or empty</exception>
        public static FileInfo AppConfigFile(string name, string extension = "config")
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            // Falls back to the shared profile Config folder until SetAppFolder has been called
            // with a name.
            return AppFolder == null ?
                new FileInfo(Path.Combine(ProfileFolder!.FullName, $"{FolderNameConfig}", $"{name}.{extension}")) :
                new FileInfo(Path.Combine(AppFolder.FullName, $"{FolderNameConfig}", $"{name}.{extension}"));
        }
    }
}
