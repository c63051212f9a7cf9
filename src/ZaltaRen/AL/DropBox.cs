/*
 * Wraps a Dropbox client behind blocking methods that list, download, upload, delete and check
 * remote paths, and adds two folder sync routines. Every public method first reads CheckSession,
 * which reuses the stored client or builds a new one from the access token through Connect, so the
 * private async helpers can assume DBClient is set. The public methods block on the helpers' tasks
 * through Result. The transfer and delete methods turn exceptions into out flags and messages
 * instead of throwing. SyncDirectoryWithDropbox pushes a local folder up and SyncDropboxFolder
 * pulls a remote folder down; both decide per file by comparing GetDropboxContentHash with the
 * server's content hash.
 */
using Dropbox.Api;
using Dropbox.Api.Files;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Security.Cryptography;

namespace ZaltaRen.AL
{
    class DropBox
    {
        /// <summary>
        /// Null until Connect succeeds. Every async helper dereferences it, so they must be reached
        /// only through public methods that read CheckSession first.
        /// </summary>
        DropboxClient DBClient = null;

        string AppKey = "";
        string AppSecret = "";
        /// <summary>
        /// Only TokenSecret is used to connect; AppKey and AppSecret are read only by
        /// CreateSession.
        /// </summary>
        string TokenSecret = "";

        /// <summary>
        /// Only stores the three values; no connection is made until the first CheckSession read.
        /// </summary>
        public DropBox(string AppKey, string AppSecret, string TokenSecret)
        {
            this.AppKey = AppKey;
            this.AppSecret = AppSecret;
            this.TokenSecret = TokenSecret;
        }

        /// <summary>
        /// Connette ad un account di dropbox impostato sulla classe
        /// </summary>
        /// <returns></returns>
        public Boolean Connect()
        {
            // Building the client from the token is the whole connect step. If the constructor
            // throws, the exception is dropped, false is returned and DBClient keeps its previous
            // value.
            try
            {
                DBClient = new DropboxClient(TokenSecret);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// restituisce le cartelle di un percorso remoto
        /// </summary>
        /// <param name="percorso_remoto"></param>
        /// <returns></returns>
        public List<String> GetRemoteListFolders(String percorso_remoto)
        {
            // Throws rather than returning an empty list, so callers can tell an unusable session
            // from a folder with no subfolders.
            if (!CheckSession)
            {
                throw new Exception("Impossibile connettersi all'account di dropbox impostato");
            }

            // Blocks on the helper; a failed listing comes out of Result as an AggregateException.
            return GetRemoteListFoldersAsync(percorso_remoto).Result;
        }

        private async Task<List<String>> GetRemoteListFoldersAsync(String percorso_remoto)
        {
            List<String> ListaFolders = new List<string>();
            var result = await DBClient.Files.ListFolderAsync(percorso_remoto);

            // Keeps only folder entries of every page and stores their bare names, not full paths.
            foreach (var folder in
                GetAllEntries(result).Where(e => e.IsFolder))
            {
                ListaFolders.Add(folder.Name);
            }

            return ListaFolders;
        }

        /// <summary>
        /// Restituisce l'elenco dei file di un percorso remoto
        /// </summary>
        /// <param name="percorso_remoto"></param>
        /// <returns></returns>
        public List<REMOTE_FILES> GetRemoteListFiles(String percorso_remoto)
        {
            if (!CheckSession)
            {
                throw new Exception("Impossibile connettersi all'account di dropbox impostato");
            }

            // Blocks until every page of the listing has been collected.
            return GetRemoteListFilesAsync(percorso_remoto).Result;
        }

        private async Task<List<REMOTE_FILES>> GetRemoteListFilesAsync(String percorso_remoto)
        {
            List<REMOTE_FILES> ListaFiles = new List<REMOTE_FILES>();
            // The first boolean keeps the listing non-recursive, so files inside subfolders are
            // not returned.
            var task = DBClient.Files.ListFolderAsync(percorso_remoto, false, false, false, false, true, null, null, null, true);
            task.Wait();
            if (task.Exception == null)
            {
                var result = task.Result;

                // Sorting applies within each page only. id is Count + 1 at the moment of adding,
                // so ids run 1, 2, 3 across pages: a first page b, a and a second page c gives
                // a=1, b=2, c=3.
                foreach (Metadata w in result.Entries.OrderBy(o => o.Name))
                {
                    if (w.IsFile)
                    {
                        ListaFiles.Add(new REMOTE_FILES()
                        {
                            id = ListaFiles.Count + 1,
                            Nome = w.Name,
                            Bytes = (long)w.AsFile.Size,
                            Versione = w.AsFile.Rev,
                            ClientModified = w.AsFile.ClientModified,
                            ServerModified = w.AsFile.ServerModified
                        });
                    }
                }

                // HasMore means the service split the listing, and each continue call returns the
                // next page.
                if (result.HasMore)
                {
                    bool isMore = true;
                    ListFolderResult loopResult = result;

                    while (isMore)
                    {
                        // The cursor must come from the most recent page, which is why loopResult
                        // is replaced on every pass.
                        var tLoop = DBClient.Files.ListFolderContinueAsync(loopResult.Cursor);
                        tLoop.Wait();
                        if (tLoop.Exception == null)
                        {
                            loopResult = tLoop.Result;

                            foreach (Metadata w in loopResult.Entries.OrderBy(o => o.Name))
                            {
                                if (w.IsFile)
                                {
                                    ListaFiles.Add(new REMOTE_FILES()
                                    {
                                        id = ListaFiles.Count + 1,
                                        Nome = w.Name,
                                        Bytes = (long)w.AsFile.Size,
                                        Versione = w.AsFile.Rev,
                                        ClientModified = w.AsFile.ClientModified,
                                        ServerModified = w.AsFile.ServerModified
                                    });
                                }
                            }

                            isMore = loopResult.HasMore;
                        }
                        else
                        {
                            isMore = false;
                        }
                    }
                }
            }

            return ListaFiles;
        }

        /// <summary>
        /// Scarica il file passato come parametro
        /// </summary>
        public Int64 DownloadFile(String file_remoto, String file_locale, out Boolean errore, out String messaggio_errore, out String versione)
        {
            // The outputs are reset first, so every return path, the catch included, leaves them
            // defined.
            errore = false;
            messaggio_errore = "";
            versione = "";

            try
            {
                if (!CheckSession)
                {
                    throw new Exception("Impossibile connettersi all'account di dropbox impostato");
                }

                // The revision is fetched before the content and handed back through versione. The
                // cast to FileMetadata in the helper requires file_remoto to name a file.
                versione = GetVersioneFileAsync(file_remoto).Result;

                byte[] array = DownloadFileAsync(file_remoto).Result;

                if (array == null)
                {
                    throw new Exception("Errore in download del file. Download non riuscito");
                }

                // Any existing file at the local path is replaced only once the content has arrived.
                if (File.Exists(file_locale)) File.Delete(file_locale);
                File.WriteAllBytes(file_locale, array);

                // Returns the number of bytes written. A return of 0 with errore true signals
                // failure, because exceptions from either task come out of Result and land in the
                // catch.
                return array.Length;
            }
            catch (Exception e)
            {
                errore = true;
                messaggio_errore = e.Message;
                return 0;
            }
        }

        /// <summary>
        /// carica il file passato come parametro
        /// </summary>        
        public Int64 UploadFile(String file_remoto, String file_locale, out Boolean errore, out String messaggio)
        {
            // Stays 0 if anything fails before the upload completes, so the caller gets 0 with
            // errore true.
            Int64 upload = 0;
            errore = false;
            messaggio = "";
            try
            {
                if (!CheckSession)
                {
                    throw new Exception("Impossibile connettersi all'account di dropbox impostato");
                }
                if (!File.Exists(file_locale))
                {
                    throw new Exception("File non trovato nel sistema!");
                }

                // The whole file is read into memory and wrapped in a stream for the upload call.
                Stream content = new MemoryStream(File.ReadAllBytes(file_locale));
                // This is the size the service reports for the stored file.
                upload = (Int64)UploadFileAsync(file_remoto, content).Result;

                // SyncDirectoryWithDropbox adds this text to its message list for each upload.
                messaggio = "UPLOAD ESEGUITO File " + file_locale;
            }
            catch (Exception e)
            {
                errore = true;
                messaggio = "UPLOAD FALLITO File " + file_locale + ": " + e.Message;
            }

            return upload;
        }

        private async Task<byte[]> DownloadFileAsync(String file_remoto)
        {
            // Downloads the whole file and hands back its content as a single byte array.
            var param = new Dropbox.Api.Files.DownloadArg(file_remoto);
            var task = DBClient.Files.DownloadAsync(param);
            task.Wait();
            if (task.Exception == null)
            {
                return await task.Result.GetContentAsByteArrayAsync();
            }
            return null;
        }

        private async Task<UInt64> UploadFileAsync(String file_remoto, Stream content)
        {
            // The commit overwrites a file at the path, so the new content takes its place only
            // once it is stored; every other commit option keeps its library default.
            var param = new Dropbox.Api.Files.CommitInfo(file_remoto, WriteMode.Overwrite.Instance);
            var task = DBClient.Files.UploadAsync(param, content);
            task.Wait();
            if (task.Exception == null)
            {
                return task.Result.Size;
            }

            return 0;
        }

        /// <summary>
        /// Verifica l'esistenza di una cartella remota
        /// </summary>        
        public Boolean CartellaExist(String cartella)
        {
            if (!CheckSession)
            {
                throw new Exception("Impossibile connettersi all'account di dropbox impostato");
            }

            // Gives true only when the metadata lookup succeeds and the entry is a folder; a path
            // naming a file gives false.
            return CartellaExistAsync(cartella).Result;
        }

        public Boolean CartellaCreate(String cartella)
        {
            if (!CheckSession)
            {
                throw new Exception("Impossibile connettersi all'account di dropbox impostato");
            }
            // A service error while creating the folder comes out of Result as an exception rather
            // than as false.
            return CartellaCreateAsync(cartella).Result;
        }

        /// <summary>
        /// Esegue la cancellazione del file remoto
        /// </summary>        
        public void DeleteRemoteFile(String file_remoto, out Boolean errore, out String messaggio)
        {
            // Both outputs are always set. On success errore stays false and messaggio holds a
            // confirmation; on any exception errore is true and messaggio carries the reason.
            errore = false;
            messaggio = "";
            try
            {
                if (!CheckSession)
                {
                    throw new Exception("Impossibile connettersi all'account di dropbox impostato");
                }

                // SyncDirectoryWithDropbox uses this to remove remote files that have no local
                // counterpart, and the import to remove the files it has downloaded.
                if (DeleteRemoteFileAsync(file_remoto).Result)
                {
                    messaggio = "ELIMINAZIONE ESEGUITA File " + file_remoto;

                }else{
                    throw new Exception("Non è stato possibile eliminare il file");
                }
            }
            catch (Exception e)
            {
                errore = true;
                messaggio = "ELIMINAZIONE FALLITA File " + file_remoto + ": " + e.Message;
            }
        }

        public Boolean SubFolderExists(String stCartellaPadre, String stSottocartella)
        {
            if (!CheckSession)
            {
                throw new Exception("Impossibile connettersi all'account di dropbox impostato");
            }

            // Looks only at the direct entries of the parent folder, not at deeper levels.
            return SubFolderExistsAsync(stCartellaPadre, stSottocartella).Result;
        }

        private async Task<Boolean> SubFolderExistsAsync(String stCartellaPadre, String stSottocartella)
        {
            var task = DBClient.Files.ListFolderAsync(stCartellaPadre);
            task.Wait();
            if (task.Exception == null)
            {
                foreach (var item in GetAllEntries(task.Result))
                {
                    if (item.IsFolder)
                    {
                        // Both names are upper-cased before comparing, so Fatture matches FATTURE.
                        if (item.Name.ToUpper() == stSottocartella.ToUpper())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private async Task<Boolean> CartellaExistAsync(String cartella_remota)
        {
            var param = new Dropbox.Api.Files.GetMetadataArg(cartella_remota);
            Task<Metadata> m = DBClient.Files.GetMetadataAsync(param);
            await Task.WhenAny(m);

            return (m.Exception == null && m.Result.IsFolder);
        }

        private async Task<Boolean> CartellaCreateAsync(String cartella_remota)
        {
            var param = new Dropbox.Api.Files.CreateFolderArg(cartella_remota);
            var cart = await DBClient.Files.CreateFolderV2Async(param);

            return (cart.Metadata != null);            
        }

        private async Task<Boolean> DeleteRemoteFileAsync(String file_remoto)
        {
            var param = new Dropbox.Api.Files.DeleteArg(file_remoto);
            // Only completion matters; the returned metadata is not used.
            var task = DBClient.Files.DeleteV2Async(param);
            task.Wait();
            if(task.Exception == null)
            {
                return true;
            }
            
            return false;
        }

        private async Task<String> GetVersioneFileAsync(String file_remoto)
        {
            String versione = "";
            var param = new Dropbox.Api.Files.GetMetadataArg(file_remoto);
            var task = DBClient.Files.GetMetadataAsync(param);
            task.Wait();
            if (task.Exception == null)
            {
                // The cast assumes the path names a file. Rev is the revision string the service
                // gives this version of the file.
                var result = (Dropbox.Api.Files.FileMetadata)task.Result;
                versione = result.Rev;
            }
            
            return versione;          
        }

        /// <summary>
        /// Restituisci true se il monitor è connesso a dropbox
        /// </summary>
        bool CheckSession
        {
            get
            {
                // Short-circuit order matters. Connect runs only when there is no client or the
                // account call has already faulted when checked, and in that case it replaces
                // DBClient with one built from the token.
                return ((DBClient != null && !DBClient.Users.GetCurrentAccountAsync().IsFaulted) || Connect());
            }
        }

        DropboxAppClient CreateSession()
        {
            // Builds an app-level client from AppKey and AppSecret, unlike Connect, which uses
            // only the token.
            return new DropboxAppClient(AppKey, AppSecret);
        }

        /// <summary>
        /// Sincronizza una cartella con cartella dropbox personale
        /// </summary>
        /// <param name="LocalFolder"></param>
        /// <param name="RemoteFolder"></param>
        /// <param name="errore"></param>
        /// <param name="messaggi"></param>
        public void SyncDirectoryWithDropbox(String LocalFolder, String RemoteFolder, ref Boolean errore, ref List<String> messaggi)
        {
            // Both ref outputs are reset on entry, and the caller's list is replaced by a new one,
            // so its earlier contents are not kept.
            errore = false;
            messaggi = new List<string>();
            // Counts failed uploads, failed deletes and any exception; errore ends true when at
            // least one occurred.
            Int32 errori = 0;

            try
            {
                if (!CheckSession)
                {
                    throw new Exception("Impossibile connettersi all'account di dropbox impostato");
                }

                // The remote listing is taken once, before any upload, so files uploaded in the
                // first loop are absent from it and cannot be deleted by the second loop.
                Task<ListFolderResult> t = DBClient.Files.ListFolderAsync(RemoteFolder, false, false, false, false, true, null, null, null, true);
                t.Wait();
                if (t.Exception == null)
                {
                    var oListaFilesRemoti = GetAllEntries(t.Result);
                    DirectoryInfo localDirectory = new DirectoryInfo(LocalFolder);
                    // Hidden files are skipped, so a hidden local file whose name exists remotely
                    // counts as missing and its remote copy is deleted below. The array holds full
                    // paths, which the second loop compares against.
                    String[] fileNames = localDirectory.GetFiles().Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden)).Select(f => f.FullName).ToArray();
                    foreach (var item in fileNames)
                    {
                        String messaggio = "";
                        Boolean ErroreGenerale = false;
                        String OnlyFileName = Path.GetFileName(item);
                        // Path.Combine joins with a backslash on Windows and the service expects
                        // slashes. For /Backup and x.pdf, Combine gives /Backup\x.pdf and Replace
                        // turns it into /Backup/x.pdf.
                        var remoteFilePath = Path.Combine(RemoteFolder, OnlyFileName).Replace('\\', '/');
                        // Names are compared exactly and case-sensitively against the remote entry
                        // names.
                        if (oListaFilesRemoti.Select(s=>s.Name).Contains(OnlyFileName))
                        {
                            // A matching remote folder has no hash, so the upload is tried and its
                            // failure counted.
                            var fileRemotoTrovato = oListaFilesRemoti.Where(w => w.Name == OnlyFileName).FirstOrDefault();

                            // Controllo se il contenuto del file remoto è uguale a quello del locale. 
                            if (GetDropboxContentHash(item) != fileRemotoTrovato.AsFile?.ContentHash)
                            {
                                /// Aggiorno il file
                                UploadFile(remoteFilePath, item, out ErroreGenerale, out messaggio);

                                // Messages are added only for files that were uploaded; unchanged
                                // files add none.
                                messaggi.Add(messaggio);

                            }
                        }
                        else
                        {
                            // il file non è presente sul remoto, quindi lo carico
                            /// Aggiorno il file
                            UploadFile(remoteFilePath, item, out ErroreGenerale, out messaggio);

                            messaggi.Add(messaggio);

                        }

                        // ErroreGenerale stays false for unchanged files, so only failed uploads
                        // are counted.
                        if (ErroreGenerale)
                        {
                            errori++;
                        }

                    }

                    // File in cloud ma non più in locale
                    foreach (var fileRemote in oListaFilesRemoti)
                    {
                        Boolean ErroreGenerale = false;
                        String messaggio = "";
                        // Built from the folder's FullName, so it has the same form as the FullName
                        // values in fileNames even when LocalFolder is relative.
                        String localFilePath = Path.Combine(localDirectory.FullName, fileRemote.Name);
                        var remoteFilePath = Path.Combine(RemoteFolder, fileRemote.Name).Replace('\\', '/');

                        /// Controllo se il file è stato cancellato in locale
                        if (fileRemote.IsFile && !fileNames.Contains(localFilePath))
                        {
                            // Example: with remote a.txt and d.txt and only a.txt on disk, d.txt
                            // is deleted and its message is added, while a.txt is left alone.
                            // Remote folders are left alone, as local subfolders are not pushed.
                            DeleteRemoteFile(remoteFilePath, out ErroreGenerale, out messaggio);
                            messaggi.Add(messaggio);
                        }

                        if (ErroreGenerale)
                        {
                            errori++;
                        }
                    }
                }
            }
            catch (Exception er)
            {
                errori++;
                messaggi.Add(er.Message);
            }

            errore = (errori > 0);
        }

        /// <summary>
        /// Sincronizza una cartella remota di dropbox, con una cartella locale
        /// </summary>
        /// <param name="RemoteFolder"></param>
        /// <param name="LocalFolder"></param>
        public void SyncDropboxFolder(String RemoteFolder, String LocalFolder, ref Boolean errore, ref String messaggio_errore)
        {
            // errore ends true when any download failed, and messaggio_errore then holds the reason
            // of the last failure.
            errore = false;
            messaggio_errore = "";
            try
            {
                if (!CheckSession)
                {
                    throw new Exception("Impossibile connettersi all'account di dropbox impostato");
                }

                // The third boolean also requests deleted entries, which is the only way the
                // IsDeleted branch below can match. The listing is non-recursive.
                Task<ListFolderResult> t = DBClient.Files.ListFolderAsync(RemoteFolder, false, false, true, false, true, null, null, null, true);
                t.Wait();
                if (t.Exception == null)
                {
                    /// Aggiungo o sovrascrivo i file che non sono presenti o diversi in locale
                    foreach (var entry in GetAllEntries(t.Result))
                    {
                        var localFilePath = Path.Combine(LocalFolder, entry.Name);
                        String VersioneFile = "";
                        Boolean ErroreFile = false;
                        String MessaggioFile = "";
                        // Uses the same backslash-to-slash conversion as the upload sync.
                        var remoteFilePath = Path.Combine(RemoteFolder, entry.Name).Replace('\\', '/');

                        if (entry.IsFile)
                        {
                            /// Se il file non esiste in locale lo scarico senza condizioni,
                            /// altrimenti lo scarico solo se il contenuto è diverso
                            if (!File.Exists(localFilePath))
                            {
                                DownloadFile(remoteFilePath, localFilePath, out ErroreFile, out MessaggioFile, out VersioneFile);
                            }
                            else
                            {
                                // An existing local file is replaced only when its hash differs
                                // from the server's ContentHash, so an unchanged file costs a
                                // local hash but no transfer.
                                if (GetDropboxContentHash(localFilePath) != entry.AsFile.ContentHash)
                                {
                                    DownloadFile(remoteFilePath, localFilePath, out ErroreFile, out MessaggioFile, out VersioneFile);
                                }
                            }
                        }
                        else
                        {
                            /// Provvedo a cancellare il file locale se è stato marcato come cancellato in dropbox
                            if (entry.IsDeleted)
                            {
                                // Only deleted entries touch local files. Folder entries are
                                // ignored, and local files with no remote entry at all are left in
                                // place.
                                if (File.Exists(localFilePath))
                                {
                                    File.Delete(localFilePath);
                                }
                            }
                        }

                        if (ErroreFile)
                        {
                            errore = true;
                            messaggio_errore = MessaggioFile;
                        }
                    }


                }
            }
            catch (Exception er)
            {
                errore = true;
                messaggio_errore = er.Message;
            }
        }

        /// <summary>
        /// Restituisce le voci di tutte le pagine di un elenco, a partire dalla prima
        /// </summary>
        private List<Metadata> GetAllEntries(ListFolderResult result)
        {
            List<Metadata> entries = new List<Metadata>(result.Entries);
            while (result.HasMore)
            {
                result = DBClient.Files.ListFolderContinueAsync(result.Cursor).Result;
                entries.AddRange(result.Entries);
            }
            return entries;
        }

        public string GetDropboxContentHash(String FileName)
        {
            var hasher = new DropboxContentHasher();
            // Reads the file in 1024-byte pieces, so memory use does not grow with file size.
            var buffer = new byte[1024];

            using (var file = System.IO.File.OpenRead(FileName))
            {
                while (true)
                {
                    var readed = file.Read(buffer, 0, buffer.Length);
                    if (readed == 0)
                    {
                        break;
                    }
                    // Only the first readed bytes are passed, so a short final read does not hash
                    // stale bytes left in the buffer.
                    hasher.TransformBlock(buffer, 0, readed, buffer, 0);
                }
            }

            // The empty final block closes the hash after all data has been fed; Hash can be read
            // only after this call.
            hasher.TransformFinalBlock(new byte[0], 0, 0);

            // Both sync methods compare this hex text with the ContentHash strings from their
            // listings.
            return DropboxContentHasher.ToHex(hasher.Hash);
        }
    }
}
