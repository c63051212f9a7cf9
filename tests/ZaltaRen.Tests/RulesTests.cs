/*
 * Exercises the shared helpers on their own, with no service running: encryption, the file content
 * hash, remote listing and download in DropBox, size and number formatting, the enum attribute
 * readers and the property-changed base class. Tests that touch the remote side use an Ambiente,
 * whose temporary DROPBOX_ROOT folder takes the place of remote storage, so files written there
 * are what listings and downloads see. The culture test changes the thread culture and sets it
 * back in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Xunit;
using ZaltaRen.AL;
using ZaltaRen.UI;

namespace ZaltaRen.Tests
{
    public class RulesTests
    {
        [Fact]
        public void EncryptionRoundTripsAndKeepsEmptyTextEmpty()
        {
            string cifrato = EncryptionHelper.Encrypt("token-abc", "ZaltaRen");
            Assert.DoesNotContain("token-abc", cifrato);
            // Encrypting the same text twice gives different output, so equality of ciphertexts
            // cannot be used to compare secrets. Decryption still recovers the text.
            Assert.NotEqual(cifrato, EncryptionHelper.Encrypt("token-abc", "ZaltaRen"));
            Assert.Equal("token-abc", EncryptionHelper.Decrypt(cifrato, "ZaltaRen"));
            // A different second argument must fail with a CryptographicException or a subtype,
            // not return garbage.
            Assert.ThrowsAny<CryptographicException>(() => EncryptionHelper.Decrypt(cifrato, "Altro"));
            // Empty text maps to empty in both directions, so blank settings round-trip without a
            // decryption error.
            Assert.Equal("", EncryptionHelper.Encrypt("", "ZaltaRen"));
            Assert.Equal("", EncryptionHelper.Decrypt("", "ZaltaRen"));
        }

        [Fact]
        public void ContentHashJoinsTheHashesOfEach4MiBBlock()
        {
            // 4 MiB is 4,194,304 bytes. The data is 2 × 4,194,304 + 10 = 8,388,618 bytes, giving
            // blocks of 4,194,304, 4,194,304 and 10 bytes.
            const int blocco = 4 * 1024 * 1024;
            var dati = new byte[2 * blocco + 10];
            // A fixed seed keeps the data the same on every run.
            new Random(7).NextBytes(dati);
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, dati);
                using (var sha = SHA256.Create())
                {
                    // Each block's 32-byte SHA-256 is joined, giving 3 × 32 = 96 bytes; Math.Min
                    // trims the last block to its 10 bytes.
                    byte[] blocchi = Enumerable.Range(0, 3)
                        .SelectMany(i => sha.ComputeHash(dati, i * blocco, Math.Min(blocco, dati.Length - i * blocco)))
                        .ToArray();
                    // The hash of the 96 joined bytes, as 64 lowercase hex characters.
                    string atteso = string.Concat(sha.ComputeHash(blocchi).Select(b => b.ToString("x2")));
                    // The credentials are placeholders; the hash is computed from the local file
                    // alone.
                    Assert.Equal(atteso, new DropBox("k", "s", "t").GetDropboxContentHash(file));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RemoteListFollowsEveryPage()
        {
            using (var amb = new Ambiente())
            {
                string cartella = Path.Combine(amb.Dropbox, "Molti");
                // A subfolder sits next to the files, and the listing must leave it out.
                Directory.CreateDirectory(Path.Combine(cartella, "sotto"));
                for (int i = 0; i < 2001; i++) File.WriteAllText(Path.Combine(cartella, i + ".xml"), "");

                var files = new DropBox("k", "s", "t").GetRemoteListFiles("/Molti");

                Assert.Equal(2001, files.Count);
                // ids are numbered from 1 in listing order across all pages, so 2001 files give
                // exactly 1..2001.
                Assert.Equal(Enumerable.Range(1, 2001), files.Select(f => f.id));
                // Distinct names show that no page was read twice.
                Assert.Equal(2001, files.Select(f => f.Nome).Distinct().Count());
            }
        }

        [Fact]
        public void PullKeepsLocalFilesOnFailureReadsEveryPageAndReportsAFailure()
        {
            using (var amb = new Ambiente())
            {
                var dropbox = new DropBox("k", "s", "t");
                string locale = Path.Combine(amb.Locale, "giu");
                string tenuto = Ambiente.Scrivi(Path.Combine(locale, "tenuto.xml"), "locale");
                bool errore;
                string messaggio, versione;
                // The remote file does not exist, so the download fails. The local copy must keep
                // its content instead of being emptied or removed.
                dropbox.DownloadFile("/Remoto/tenuto.xml", tenuto, out errore, out messaggio, out versione);
                Assert.True(errore);
                Assert.Equal("locale", File.ReadAllText(tenuto));

                string remoto = Path.Combine(amb.Dropbox, "Remoto");
                // 2000 folders put the two files among many entries, so they are found only if the
                // listing goes past its first page.
                for (int i = 0; i < 2000; i++) Directory.CreateDirectory(Path.Combine(remoto, "c" + i.ToString("0000")));
                Ambiente.Scrivi(Path.Combine(remoto, "a.xml"), "a");
                Ambiente.Scrivi(Path.Combine(remoto, "z.xml"), "z");
                // A local folder named a.xml blocks writing that file, so one download fails while
                // z.xml must still arrive.
                Directory.CreateDirectory(Path.Combine(locale, "a.xml"));
                // errore and messaggio are passed by ref, so they are reset first, and the first
                // call's failure does not count as this one's.
                errore = false;
                messaggio = "";
                dropbox.SyncDropboxFolder("/Remoto", locale, ref errore, ref messaggio);

                Assert.Equal("z", File.ReadAllText(Path.Combine(locale, "z.xml")));
                Assert.True(errore);
                Assert.NotEqual("", messaggio);
            }
        }

        [Fact]
        public void SizesAndNumberFormats()
        {
            var cultura = Thread.CurrentThread.CurrentCulture;
            // Invariant culture fixes "." as the decimal point and "," as the thousands separator.
            // The culture is restored in finally because it stays on the thread for later tests.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // 1023 stays in bytes; 1536 / 1024 = 1.5 KB; 2 × 1024³ bytes is 2 GB.
                Assert.Equal("1023 B", DataConversion.GetSizeFileString(1023));
                Assert.Equal("1.5 KB", DataConversion.GetSizeFileString(1536));
                Assert.Equal("2 GB", DataConversion.GetSizeFileString(2L * 1024 * 1024 * 1024));
                Assert.Equal("3.50", string.Format(FormattazioneNumeri.Decimali(2), 3.5));
                // The Zero variants drop trailing zeros: 3.5 stays 3.5 and 1234.0 prints as 1,234,
                // while Decimali(2) pads to 3.50.
                Assert.Equal("3.5", string.Format(FormattazioneNumeri.DecimaliZero(2), 3.5));
                Assert.Equal("1,234.50", string.Format(FormattazioneNumeri.DecimaliSeparatoreMigliaia(2), 1234.5));
                Assert.Equal("1,234", string.Format(FormattazioneNumeri.DecimaliZeroSeparatoreMigliaia(2), 1234.0));
                // Zero decimals give the bare integer format.
                Assert.Equal("{0:0}", FormattazioneNumeri.Decimali(0));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        enum Prova
        {
            /// <summary>
            /// Decorato carries every attribute, with the booleans set to false, so any value read
            /// here differs from the defaults.
            /// </summary>
            [EnumDescription("Descrizione"), EnumIcona("icona"), EnumSymbol("€"), EnumMagazzinoVisible(false), EnumPredocumentoVisible(false), EnumCommand(false)]
            Decorato,
            Semplice
        }

        [Fact]
        public void EnumAttributesAreReadWithDefaultsForUndecoratedValues()
        {
            Assert.Equal("Descrizione", EnumDescriptionAttribute.GetAttributeValue(Prova.Decorato));
            Assert.Equal("icona", EnumIconaAttribute.GetAttributeValue(Prova.Decorato));
            Assert.Equal("€", EnumSymbolAttribute.GetAttributeValue(Prova.Decorato));
            Assert.False(EnumMagazzinoVisibleAttribute.GetAttributeValue(Prova.Decorato));
            Assert.False(EnumPredocumentoVisibleAttribute.GetAttributeValue(Prova.Decorato));
            Assert.False(EnumCommandAttribute.GetAttributeValue(Prova.Decorato));

            Assert.Equal("", EnumDescriptionAttribute.GetAttributeValue(Prova.Semplice));
            // An undefined value (5) gives the same empty default as an undecorated one, instead
            // of throwing.
            Assert.Equal("", EnumIconaAttribute.GetAttributeValue((Prova)5));
            // Without the attribute, the boolean readers return true.
            Assert.True(EnumMagazzinoVisibleAttribute.GetAttributeValue(Prova.Semplice));
            Assert.True(EnumCommandAttribute.GetAttributeValue(Prova.Semplice));
        }

        class Osservato : ObservableProperty
        {
            /// <summary>
            /// Exposes the protected OnPropertyChanged so the test can raise the event.
            /// </summary>
            public void Cambia(string nome) { OnPropertyChanged(nome); }
        }

        [Fact]
        public void PropertyChangedNamesTheProperty()
        {
            var osservato = new Osservato();
            // Raising with no handler attached must not throw.
            osservato.Cambia("Senza");
            string ricevuto = null;
            osservato.PropertyChanged += (s, e) => ricevuto = e.PropertyName;
            osservato.Cambia("Nome");
            Assert.Equal("Nome", ricevuto);
        }
    }
}
