/*
 * Stand-in for the files part of the Dropbox client library and service, with only what
 * AL/DropBox.cs calls; the work is done on the folder named by DROPBOX_ROOT. A path that isn't
 * there makes the returned task fail with an error that names it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Dropbox.Api.Files
{
    public abstract class Metadata
    {
        public string Name { get; internal set; }

        public bool IsFile { get { return this is FileMetadata; } }

        public bool IsFolder { get { return this is FolderMetadata; } }

        /// <summary>
        /// The folder keeps no record of what was deleted, so no listed entry is a deleted one.
        /// </summary>
        public bool IsDeleted { get { return false; } }

        public FileMetadata AsFile { get { return this as FileMetadata; } }

        internal static Metadata Of(string local)
        {
            if (Directory.Exists(local))
            {
                return new FolderMetadata { Name = Path.GetFileName(local.TrimEnd('/')) };
            }
            var info = new FileInfo(local);
            string hash = ContentHash(local);
            return new FileMetadata
            {
                Name = info.Name,
                Size = (ulong)info.Length,
                Rev = hash.Substring(0, 16),
                ClientModified = info.LastWriteTimeUtc,
                ServerModified = info.LastWriteTimeUtc,
                ContentHash = hash
            };
        }

        /// <summary>
        /// SHA-256 of each 4 MiB block, then SHA-256 of the block hashes joined, as lowercase hex.
        /// </summary>
        static string ContentHash(string local)
        {
            var blockHashes = new MemoryStream();
            using (var sha = SHA256.Create())
            using (var file = File.OpenRead(local))
            {
                var block = new byte[4 * 1024 * 1024];
                int length;
                while ((length = file.Read(block, 0, block.Length)) > 0)
                {
                    while (length < block.Length)
                    {
                        int more = file.Read(block, length, block.Length - length);
                        if (more == 0) break;
                        length += more;
                    }
                    blockHashes.Write(sha.ComputeHash(block, 0, length), 0, 32);
                }
                return string.Concat(sha.ComputeHash(blockHashes.ToArray()).Select(b => b.ToString("x2")));
            }
        }
    }

    public class FileMetadata : Metadata
    {
        public ulong Size { get; internal set; }
        public string Rev { get; internal set; }
        public DateTime ClientModified { get; internal set; }
        public DateTime ServerModified { get; internal set; }
        public string ContentHash { get; internal set; }
    }

    public class FolderMetadata : Metadata
    {
    }

    public class ListFolderResult
    {
        public IList<Metadata> Entries { get; internal set; }
        public string Cursor { get; internal set; }
        public bool HasMore { get; internal set; }
    }

    public class CreateFolderResult
    {
        public FolderMetadata Metadata { get; internal set; }
    }

    public class DownloadResponse
    {
        readonly byte[] content;

        internal DownloadResponse(byte[] content)
        {
            this.content = content;
        }

        public Task<byte[]> GetContentAsByteArrayAsync()
        {
            return Task.FromResult(content);
        }
    }

    /// <summary>
    /// The argument of a call that names one path.
    /// </summary>
    public abstract class PathArg
    {
        protected PathArg(string path) { Path = path; }
        public string Path { get; }
    }

    public class DownloadArg : PathArg { public DownloadArg(string path) : base(path) { } }

    public class CommitInfo : PathArg
    {
        public CommitInfo(string path, WriteMode mode = null) : base(path) { Mode = mode; }

        /// <summary>
        /// Null stands for adding: an upload that would change an existing file is refused.
        /// </summary>
        public WriteMode Mode { get; }
    }

    public abstract class WriteMode
    {
        public sealed class Overwrite : WriteMode
        {
            public static readonly Overwrite Instance = new Overwrite();
        }
    }

    public class GetMetadataArg : PathArg { public GetMetadataArg(string path) : base(path) { } }

    public class CreateFolderArg : PathArg { public CreateFolderArg(string path) : base(path) { } }

    public class DeleteArg : PathArg { public DeleteArg(string path) : base(path) { } }

    public class FilesUserRoutes
    {
        const int MaxPage = 2000;

        /// <summary>
        /// Lists the folder's direct entries in pages; the cursor holds the folder and the next
        /// position.
        /// </summary>
        public Task<ListFolderResult> ListFolderAsync(string path, bool recursive = false, bool includeMediaInfo = false,
            bool includeDeleted = false, bool includeHasExplicitSharedMembers = false, bool includeMountedFolders = true,
            uint? limit = null, object sharedLink = null, object includePropertyGroups = null, bool includeNonDownloadableFiles = true)
        {
            int page = (int)Math.Min(limit ?? MaxPage, MaxPage);
            return Task.Run(() => Page(path, 0, page));
        }

        public Task<ListFolderResult> ListFolderContinueAsync(string cursor)
        {
            return Task.Run(() =>
            {
                string[] parts = cursor.Split(new[] { '\n' }, 3);
                return Page(parts[2], int.Parse(parts[0]), int.Parse(parts[1]));
            });
        }

        static ListFolderResult Page(string path, int start, int page)
        {
            string local = Existing(path, true);
            string[] all = Directory.GetFileSystemEntries(local).OrderBy(e => e, StringComparer.Ordinal).ToArray();
            int next = Math.Min(start + page, all.Length);
            return new ListFolderResult
            {
                Entries = all.Skip(start).Take(next - start).Select(Metadata.Of).ToList(),
                Cursor = next + "\n" + page + "\n" + path,
                HasMore = next < all.Length
            };
        }

        public Task<DownloadResponse> DownloadAsync(DownloadArg arg)
        {
            return Task.Run(() => new DownloadResponse(File.ReadAllBytes(Existing(arg.Path, false))));
        }

        /// <summary>
        /// Writes the content at the path, making its parent folders. A folder at the path, or a
        /// different file there when the mode doesn't overwrite, is a conflict.
        /// </summary>
        public Task<FileMetadata> UploadAsync(CommitInfo commit, Stream body)
        {
            return Task.Run(() =>
            {
                string local = DropboxClient.LocalPath(commit.Path);
                var content = new MemoryStream();
                body.CopyTo(content);
                byte[] data = content.ToArray();
                if (Directory.Exists(local) || (!(commit.Mode is WriteMode.Overwrite) && File.Exists(local)
                    && !File.ReadAllBytes(local).SequenceEqual(data)))
                {
                    throw new IOException("path/conflict: " + commit.Path);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(local));
                File.WriteAllBytes(local, data);
                return (FileMetadata)Metadata.Of(local);
            });
        }

        public Task<Metadata> GetMetadataAsync(GetMetadataArg arg)
        {
            return Task.Run(() => Metadata.Of(Existing(arg.Path, null)));
        }

        public Task<CreateFolderResult> CreateFolderV2Async(CreateFolderArg arg)
        {
            return Task.Run(() =>
            {
                string local = DropboxClient.LocalPath(arg.Path);
                Directory.CreateDirectory(local);
                return new CreateFolderResult { Metadata = (FolderMetadata)Metadata.Of(local) };
            });
        }

        /// <summary>
        /// Deletes a file or a folder with all it holds.
        /// </summary>
        public Task<Metadata> DeleteV2Async(DeleteArg arg)
        {
            return Task.Run(() =>
            {
                string local = Existing(arg.Path, null);
                Metadata deleted = Metadata.Of(local);
                if (deleted.IsFolder)
                    Directory.Delete(local, true);
                else
                    File.Delete(local);
                return deleted;
            });
        }

        /// <summary>
        /// The local place of a path that must be there: a folder, a file, or either when null.
        /// </summary>
        static string Existing(string path, bool? folder)
        {
            string local = DropboxClient.LocalPath(path);
            if ((folder != false && Directory.Exists(local)) || (folder != true && File.Exists(local)))
            {
                return local;
            }
            throw new FileNotFoundException("path/not_found: " + path, path);
        }
    }
}
