using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using LFSO120Lib;

namespace Tests.Repository
{
    /// <summary>A repository of the LFSO stand-in made for a test: server "docs", repository "Records".</summary>
    internal static class TestRepository
    {
        public const string Xml = @"<Repository>
  <Trustee Name='scanner' Password='secret' Groups='Scanners' />
  <Trustee Name='Scanners' Group='true' />
  <Trustee Name='clerk' Password='clerk' />
  <Volume Id='2' Name='Scans' />
  <Template Id='3' Name='Invoice' Color='11665329' Fields='Amount;Vendor' />
  <Field Id='4' Name='Amount' Type='Number' />
  <Field Id='6' Name='Vendor' />
  <Tag Id='5' Name='Confidential' />
  <Entry Id='10' Parent='1' Name='Scans' Type='Folder' Volume='Scans' />
  <Entry Id='11' Parent='10' Name='Invoices' Type='Folder' Template='Invoice' />
  <Entry Id='12' Parent='1' Name='Archive' Type='Folder' />
  <Entry Id='13' Parent='1' Name='Letter' Type='Document' Volume='Scans' />
</Repository>";

        /// <summary>Creates the repository in a new folder named by LFSO_SERVERS and logs in to it.</summary>
        public static LFConnectionClass Connect()
        {
            string servers = Path.Combine(Path.GetTempPath(), "lfso-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(servers, "docs", "Records"));
            File.WriteAllText(Path.Combine(servers, "docs", "Records", "repository.xml"), Xml);
            Environment.SetEnvironmentVariable("LFSO_SERVERS", servers);
            var connection = new LFConnectionClass { UserName = "scanner", Password = "secret" };
            connection.Create("DOCS", "Records");
            // Scans and the documents kept until stored (those left at exit too) go to a folder of
            // this repository's own, so no other run's documents are recovered into it.
            var user = (LFTrusteeClass)connection.Database.GetTrusteeByName("scanner");
            string scans = Path.Combine(Path.GetTempPath(), "scans-" + Guid.NewGuid().ToString("N"));
            foreach (string mode in new[] { "[Scanning-", "[BasicScanning-" })
                user.set_Attribute(mode + Environment.UserName.ToUpper() + "]TempDirectory", scans);
            user.Update();
            return connection;
        }
    }

    /// <summary>A self-signed certificate with its private key (made with openssl) in the current user's personal store.</summary>
    internal static class TestCertificate
    {
        public static X509Certificate2 Add()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "certificate-" + Guid.NewGuid().ToString("N"))).FullName;
            OpenSsl(folder, "req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN=Scanning -keyout key.pem -out certificate.pem");
            OpenSsl(folder, "pkcs12 -export -inkey key.pem -in certificate.pem -out certificate.pfx -passout pass: -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
            var certificate = new X509Certificate2(Path.Combine(folder, "certificate.pfx"), "", X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            var store = new X509Store(StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            store.Close();
            // Mono's store finds a certificate's private key in the key container named by the hash of its signed part.
            var key = new RSACryptoServiceProvider(KeyContainer(certificate));
            key.ImportParameters(((RSA)certificate.PrivateKey).ExportParameters(true));
            key.PersistKeyInCsp = true;
            return certificate;
        }

        public static void Remove(X509Certificate2 certificate)
        {
            var store = new X509Store(StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Remove(certificate);
            store.Close();
            new RSACryptoServiceProvider(KeyContainer(certificate)) { PersistKeyInCsp = false }.Clear();
        }

        private static void OpenSsl(string folder, string arguments)
        {
            using (Process openssl = Process.Start(new ProcessStartInfo("openssl", arguments) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardError = true }))
            {
                openssl.StandardError.ReadToEnd();
                openssl.WaitForExit();
            }
        }

        /// <summary>The container named by the SHA-256 hash (the certificate's signature hash) of the certificate's signed part, in hexadecimal.</summary>
        private static CspParameters KeyContainer(X509Certificate2 certificate)
        {
            byte[] der = certificate.RawData;
            int start = 2 + ((der[1] & 0x80) != 0 ? der[1] & 0x7f : 0);
            int lengthBytes = (der[start + 1] & 0x80) != 0 ? der[start + 1] & 0x7f : 0;
            int length = lengthBytes == 0 ? der[start + 1] : 0;
            for (int i = 0; i < lengthBytes; i++)
                length = length * 256 + der[start + 2 + i];
            byte[] hash = SHA256.Create().ComputeHash(der, start, 2 + lengthBytes + length);
            return new CspParameters { KeyContainerName = BitConverter.ToString(hash).Replace("-", "") };
        }
    }
}
