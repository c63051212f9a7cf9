/*
 * Stand-in for the Dropbox client library and the Dropbox service together, with only what
 * AL/DropBox.cs calls. The account is the folder named by the environment variable DROPBOX_ROOT:
 * the Dropbox path /Agenti/A1/x.xml is $DROPBOX_ROOT/Agenti/A1/x.xml.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Dropbox.Api.Files;

namespace Dropbox.Api
{
    public class DropboxClient
    {
        public DropboxClient(string oauth2AccessToken)
        {
            if (string.IsNullOrEmpty(oauth2AccessToken))
            {
                throw new ArgumentNullException(nameof(oauth2AccessToken));
            }
        }

        public FilesUserRoutes Files { get; } = new FilesUserRoutes();

        public UsersUserRoutes Users { get; } = new UsersUserRoutes();

        /// <summary>
        /// Maps a Dropbox path to its place under DROPBOX_ROOT.
        /// </summary>
        internal static string LocalPath(string path)
        {
            string root = Environment.GetEnvironmentVariable("DROPBOX_ROOT");
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
            {
                throw new DirectoryNotFoundException("DROPBOX_ROOT does not name a folder: " + root);
            }
            return Path.Combine(root, (path ?? "").Replace('\\', '/').TrimStart('/'));
        }
    }

    public class DropboxAppClient
    {
        /// <summary>
        /// An app-level client; nothing in the program calls it beyond its making.
        /// </summary>
        public DropboxAppClient(string appKey, string appSecret)
        {
        }
    }

    public class UsersUserRoutes
    {
        /// <summary>
        /// The account answers while its folder is there.
        /// </summary>
        public Task GetCurrentAccountAsync()
        {
            try
            {
                DropboxClient.LocalPath("");
                return Task.FromResult(true);
            }
            catch (Exception e)
            {
                var failed = new TaskCompletionSource<bool>();
                failed.SetException(e);
                return failed.Task;
            }
        }
    }
}
