using System;
using System.IO;
using LFSO120Lib;

namespace Tests.Repository
{
    /// <summary>A repository of the LFSO stand-in made for a test: server "docs", repository "Records".</summary>
    internal static class TestRepository
    {
        public const string Xml = @"<Repository>
  <Trustee Name='scanner' Password='secret' Groups='Scanners' />
  <Trustee Name='Scanners' Group='true' />
  <Volume Id='2' Name='Scans' />
  <Template Id='3' Name='Invoice' Color='11665329' Fields='Amount;Vendor' />
  <Field Id='4' Name='Amount' Type='Number' />
  <Field Id='6' Name='Vendor' />
  <Tag Id='5' Name='Confidential' />
  <Entry Id='10' Parent='1' Name='Scans' Type='Folder' Volume='Scans' />
  <Entry Id='11' Parent='10' Name='Invoices' Type='Folder' Template='Invoice' />
  <Entry Id='12' Parent='1' Name='Archive' Type='Folder' />
  <Entry Id='13' Parent='1' Name='Letter' Type='Document' />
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
            return connection;
        }
    }
}
