using System;
using System.IO;
using System.Linq;
using System.Text;
using Alrizo.Compression.Zip;
using Xunit;

namespace Alrizo.Tests.Studio
{
    public class ZipArchiveTests
    {
        // Written by another zip tool (Python's zipfile): a deflated file and a folder entry.
        private const string StandardZip =
            "UEsDBBQAAAAIAKsLj1217lBOJwAAAGYAAAAPAAAAZG9jcy9yZWFkbWUudHh080jNyclXSCvKz1VIVCguScxLSSxKUajKLFAoL8osSS3SU/CgggoAUEsDBBQAAAAIAKsLj10AAAAAAgAAAAAAAAAGAAAAZW1wdHkvAwBQSwECFAMUAAAACACrC49dte5QTicAAABmAAAADwAAAAAAAAAAAAAAgAEAAAAAZG9jcy9yZWFkbWUudHh0UEsBAhQDFAAAAAgAqwuPXQAAAAACAAAAAAAAAAYAAAAAAAAAAAAQAP1BVAAAAGVtcHR5L1BLBQYAAAAAAgACAHEAAAB6AAAAAAA=";

        private static MemoryStream SaveTwoEntries(string text, string secret)
        {
            var stream = new MemoryStream();
            using (var zip = ZipArchive.OpenWrite())
            {
                zip.AddEntry("plain/readme.txt", text, Encoding.UTF8);
                var locked = zip.AddEntry("secret.bin", Encoding.UTF8.GetBytes(secret));
                locked.Password = "s3cret";
                zip.Save(stream);
            }
            stream.Position = 0;
            return stream;
        }

        [Fact]
        public void ArchiveWithPlainAndPasswordProtectedEntriesRoundTrips()
        {
            var text = string.Concat(Enumerable.Repeat("line of text\n", 200));
            using (var zip = new ZipArchive(SaveTwoEntries(text, "top secret payload")))
            {
                Assert.Equal(new[] { "plain/readme.txt", "secret.bin" }, zip.Entries.Select(e => e.FullName));
                Assert.Equal(text, zip.GetEntry("plain/readme.txt").ReadAllText());

                var locked = zip.GetEntry("secret.bin");
                Assert.True(locked.Encrypted);
                Assert.Equal(EncryptionMethod.WinZipAes, locked.EncryptionMethod);
                locked.Password = "s3cret";
                Assert.Equal("top secret payload", locked.ReadAllText());
            }
        }

        [Fact]
        public void WrongPasswordFailsWithInvalidDecryptionPasswordException()
        {
            using (var zip = new ZipArchive(SaveTwoEntries("a", "b")))
            {
                var locked = zip.GetEntry("secret.bin");
                locked.Password = "wrong";
                Assert.Throws<InvalidDecryptionPasswordException>(() => locked.ReadAllText());
                locked.Password = null;
                Assert.Throws<InvalidDecryptionPasswordException>(() => locked.ReadAllText());
            }
        }

        [Fact]
        public void StandardZipFileReads()
        {
            using (var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String(StandardZip))))
            {
                var file = zip.GetEntry("docs/readme.txt");
                Assert.Equal(string.Concat(Enumerable.Repeat("Hello from a standard zip writer. ", 3)), file.ReadAllText());
                Assert.True(zip.GetEntry("empty/").IsFolder);
            }
        }

        [Fact]
        public void DamagedDataFailsTheCrcCheck()
        {
            var data = Convert.FromBase64String(StandardZip);
            data[45] ^= 0xFF; // inside the deflated data of docs/readme.txt
            using (var zip = new ZipArchive(new MemoryStream(data)))
            {
                Assert.ThrowsAny<Exception>(() => zip.GetEntry("docs/readme.txt").ReadAllText());
            }
        }

        [Fact]
        public void DirectoryRoundTripsThroughAFileAndExtracts()
        {
            var root = Path.Combine(Path.GetTempPath(), "studio1zip" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(Path.Combine(root, "in", "sub"));
                File.WriteAllText(Path.Combine(root, "in", "a.txt"), "A");
                File.WriteAllText(Path.Combine(root, "in", "sub", "b.txt"), "B");
                var zipPath = Path.Combine(root, "out.zip");

                ZipArchive.CreateFromDirectory(Path.Combine(root, "in"), zipPath);
                using (var zip = ZipArchive.OpenRead(zipPath))
                    zip.ExtractToDirectory(Path.Combine(root, "x"));

                Assert.Equal("A", File.ReadAllText(Path.Combine(root, "x", "a.txt")));
                Assert.Equal("B", File.ReadAllText(Path.Combine(root, "x", "sub", "b.txt")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ExtractToDirectoryDecryptsWithTheGivenPassword()
        {
            var root = Path.Combine(Path.GetTempPath(), "studio1zip" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var zip = new ZipArchive(SaveTwoEntries("plain", "top secret")))
                    zip.ExtractToDirectory(root, true, "s3cret", null);

                Assert.Equal("top secret", File.ReadAllText(Path.Combine(root, "secret.bin")));
                Assert.Equal("plain", File.ReadAllText(Path.Combine(root, "plain", "readme.txt")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
