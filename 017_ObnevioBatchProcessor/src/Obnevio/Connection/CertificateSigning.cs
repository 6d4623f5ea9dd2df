/*
 * Signs document manifests and briefcase manifests with X.509 certificates from the current user's
 * personal store. SignManifestByCertThumbprint checks that the bytes are a DocumentManifest XML,
 * appends optional extra bytes and a UTF-16 comment, and hands the buffer to
 * SignManifestWithCertificate, which picks RSA or DSA and SHA-256 or SHA-1 and reports the
 * algorithm name through an out parameter. BuildXMLSignature adds an enveloped XML signature to a
 * BriefcaseSignature document. The lookup helpers return a certificate only when exactly one
 * candidate qualifies, and null otherwise. Exceptions carry resource key names as their messages.
 */
namespace Obnevio.Connection
{
    public static class CertificateSigning
    {
        /// <summary>
        /// The signed bytes are manifest, then imData, then comment, with no separators: a 100-byte
        /// manifest, 20 bytes of imData and comment "ab" (4 bytes in UTF-16) give a 124-byte buffer
        /// with imData at offset 100 and the comment at 120. Null or empty extras add nothing, and
        /// a signature only verifies against a buffer built the same way.
        /// </summary>
        public static byte[] SignManifestByCertThumbprint(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, byte[] manifestData, byte[] imData, string commentString, bool useLegacyAlgorithm, out string hashAlgorithm)
        {
            // Both checks throw NotSupportedException before any key is touched, rejecting an
            // empty array or bytes that are not a DocumentManifest.
            if (manifestData == null || manifestData.Length == 0)
                throw new System.NotSupportedException("Strings.ERROR_EMPTY_DOC_MANIFEST");

            if (!IsDataLFManifest(manifestData))
                throw new System.NotSupportedException("Strings.ERROR_NOT_DOC_MANIFEST");

            // A null or empty comment adds no bytes; otherwise each UTF-16 character adds two
            // bytes, and a surrogate pair adds four.
            byte[] commentData = string.IsNullOrEmpty(commentString) ? null : System.Text.Encoding.Unicode.GetBytes(commentString);
            byte[] signableData = new byte[manifestData.Length + (imData == null ? 0 : imData.Length) + (commentData == null ? 0 : commentData.Length)];
            System.Buffer.BlockCopy(manifestData , 0 , signableData ,0 , manifestData.Length );
            if (imData != null && imData.Length != 0)
                System.Buffer.BlockCopy(imData, 0, signableData, manifestData.Length, imData.Length);
            if (commentData != null && commentData.Length != 0)
                System.Buffer.BlockCopy(commentData, 0, signableData, manifestData.Length + (imData == null?0:imData.Length), commentData.Length);

            return SignManifestWithCertificate(signableData, certificate, useLegacyAlgorithm, out hashAlgorithm);
        }

        /// <summary>
        /// Exports only the DER certificate, then re-imports it to confirm no private key came
        /// along. The thumbprint must match exactly one certificate in the store; otherwise the
        /// lookup returns null and Export throws NullReferenceException.
        /// </summary>
        public static byte[] GetPublicCertificateByThumbprint(string thumbprint)
        {
            byte[] publicKey = GetX509CertificateByThumbprint(thumbprint).Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert);
            System.Security.Cryptography.X509Certificates.X509Certificate2 cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(publicKey);
            if (cert.HasPrivateKey)
                throw new System.Exception("Strings.UNABLE_TO_GENERATE_PUBLIC_CERT");

            return publicKey;
        }

        /// <summary>
        /// The document is parsed before the certificate check, so malformed XML throws
        /// XmlException even when the certificate is missing; external resolution is off, and
        /// whitespace is kept because it is part of what gets digested.
        /// </summary>
        internal static string BuildXMLSignature(string thumbprint, string strBriefcaseManifest)
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 cert = GetX509CertificateByThumbprint(thumbprint);
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.PreserveWhitespace = true;
            System.IO.TextReader tr = new System.IO.StringReader(strBriefcaseManifest);
            xmlDoc.Load(tr);

            if (cert == null)
                throw new System.NotSupportedException("Strings.ERROR_CERTIFICATE_NOT_FOUND");

            if (!IsBriefcaseManifest(xmlDoc))
                throw new System.NotSupportedException("Strings.ERROR_NOT_BRIEFCASE_MANIFEST");

            // Create a SignedXml object.
            System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml(xmlDoc);            
            // Add the key to the SignedXml document.
            signedXml.KeyInfo = new System.Security.Cryptography.Xml.KeyInfo();
            signedXml.KeyInfo.AddClause(new System.Security.Cryptography.Xml.KeyInfoX509Data(cert, System.Security.Cryptography.X509Certificates.X509IncludeOption.WholeChain)); // Not strictly necessary, but best practice as advised by US-CERT
            // A certificate without a private key gives a null SigningKey, and ComputeSignature
            // then fails.
            signedXml.SigningKey = cert.PrivateKey;
            // Set the SigningKey property so the SignedXml object can compute the signature.
            signedXml.SignedInfo.CanonicalizationMethod = System.Security.Cryptography.Xml.SignedXml.XmlDsigCanonicalizationUrl;
            // Create a reference to be signed.
            System.Security.Cryptography.Xml.Reference reference = new System.Security.Cryptography.Xml.Reference(@"");
            // The empty URI references the whole document, and the enveloped-signature transform
            // leaves the Signature element out of the digest, so appending it to the same document
            // afterwards does not change the signed content.
            reference.AddTransform(new System.Security.Cryptography.Xml.XmlDsigEnvelopedSignatureTransform());

            // Add the reference to the SignedXml object.
            signedXml.AddReference(reference);

            // Compute the signature.
            signedXml.ComputeSignature();

            // Get the XML representation of the signature and save
            // it to an XmlElement object.
            System.Xml.XmlElement xmlDigitalSignature = signedXml.GetXml();

            // Append the element to the XML document.
            xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(xmlDigitalSignature, true));

            return string.Empty;
        }

        /// <summary>
        /// Searches the CurrentUser personal store with validOnly false, so expired or untrusted
        /// certificates still match; zero or several matches give null.
        /// </summary>
        public static System.Security.Cryptography.X509Certificates.X509Certificate2 GetX509CertificateByThumbprint(string thumbprint)
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 cert = null;
            System.Security.Cryptography.X509Certificates.X509Store st = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
            st.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
            System.Security.Cryptography.X509Certificates.X509Certificate2Collection certCol = st.Certificates.Find(System.Security.Cryptography.X509Certificates.X509FindType.FindByThumbprint, thumbprint, false);
            if (certCol.Count == 1)
                cert = certCol[0];

            return cert;
        }

        /// <summary>
        /// Keeps certificates that have a private key, are inside their validity window by local
        /// time and whose chain verifies. It stops at the second such certificate and returns one
        /// only when exactly one qualifies, so a user with two signing certificates gets null.
        /// </summary>
        internal static System.Security.Cryptography.X509Certificates.X509Certificate2 GetX509CertificateSingleFromStore()
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 resultCert = null;
            System.Security.Cryptography.X509Certificates.X509Store st = new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
            st.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
            System.Security.Cryptography.X509Certificates.X509Certificate2Collection allCerts = st.Certificates;
            if (allCerts.Count > 0)
            {
                System.Collections.Generic.List<System.Security.Cryptography.X509Certificates.X509Certificate2> validCerts = new System.Collections.Generic.List<System.Security.Cryptography.X509Certificates.X509Certificate2>();

                System.DateTime now = System.DateTime.Now;
                foreach (System.Security.Cryptography.X509Certificates.X509Certificate2 cert in allCerts)
                {
                    if (cert.PrivateKey != null && (now >= cert.NotBefore) && (now <= cert.NotAfter) && cert.Verify())
                    {
                        validCerts.Add(cert);
                        if (validCerts.Count > 1)
                            break; //no point going any further. huge count
                    }
                }

                if (validCerts.Count == 1)
                    resultCert = validCerts[0];
            }

            return resultCert;
        }

        /// <summary>
        /// January 1，2028 constant. For SHA1 and lower cryptography, we can only sign with certificates expiring BEFORE this date
        /// </summary>
        private static readonly System.DateTime SHA1CutoffDate = new System.DateTime(2028, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc).ToLocalTime();

        /// <summary>
        /// Legacy mode always hashes with SHA-1 and signs with an RSA or DSA provider key.
        /// Otherwise RSA keys first try SHA-256 with PKCS#1 v1.5 padding; if that throws, the error
        /// is logged, and SHA-1 is used only for a certificate whose NotAfter is before
        /// SHA1CutoffDate, else an InvalidOperationException is raised. DSA keys in that mode
        /// always use SHA-1 under the same cutoff. A key of any other type yields a null signature
        /// and an empty algorithm name.
        /// </summary>
        private static byte[] SignManifestWithCertificate(byte[] data, System.Security.Cryptography.X509Certificates.X509Certificate2 cert, bool useLegacyAlgorithm, out string hashAlgorithm)
        {
            byte[] signatureData = null;
            string outHashAlgorithm = string.Empty;

            if (useLegacyAlgorithm)
            {
                if (cert.PrivateKey is System.Security.Cryptography.RSACryptoServiceProvider)
                {
                    System.Security.Cryptography.RSACryptoServiceProvider key = cert.PrivateKey as System.Security.Cryptography.RSACryptoServiceProvider;
                    using (System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed())
                    {
                        byte[] hashBytes1 = sha1.ComputeHash(data);
                        // SignHash needs the OID of the algorithm that produced the hash bytes,
                        // here SHA-1's.
                        string rsaHashStringOID1 = System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1");
                        signatureData = key.SignHash(hashBytes1, rsaHashStringOID1);
                        outHashAlgorithm = @"RSA-SHA1";
                    }
                }

                if (cert.PrivateKey is System.Security.Cryptography.DSACryptoServiceProvider)
                {
                    System.Security.Cryptography.DSACryptoServiceProvider key = cert.PrivateKey as System.Security.Cryptography.DSACryptoServiceProvider;
                    using (System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed())
                    {
                        byte[] hashBytes1 = sha1.ComputeHash(data);
                        string dsaHashStringOID1 = System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1");
                        signatureData = key.SignHash(hashBytes1, dsaHashStringOID1);
                        outHashAlgorithm = @"DSA-SHA1";
                    }
                }

            }
            else
            {
                if (cert.PrivateKey is System.Security.Cryptography.RSACryptoServiceProvider)
                {
                    try
                    {
                        // Cast to the RSA base type for the PKCS#1 formatter; SetHashAlgorithm
                        // must name the same algorithm as the hash passed to CreateSignature.
                        System.Security.Cryptography.RSA key = (System.Security.Cryptography.RSA)cert.PrivateKey;
                        using (System.Security.Cryptography.SHA256 sha256 = System.Security.Cryptography.SHA256.Create())
                        {
                            byte[] hashBytes256 = sha256.ComputeHash(data);
                            System.Security.Cryptography.RSAPKCS1SignatureFormatter f = new System.Security.Cryptography.RSAPKCS1SignatureFormatter(key);
                            f.SetHashAlgorithm("SHA256");
                            signatureData = f.CreateSignature(hashBytes256);
                            outHashAlgorithm = @"RSA-SHA256";
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // The SHA-256 failure is logged before any fallback, so it is recorded
                        // even when the SHA-1 path then succeeds.
                        Obnevio.BatchProcessor.Scanning.Logging.ScanningLogger.Current.HandleError(ex);
                        if (cert.NotAfter < SHA1CutoffDate) //we only support SHA1 signing if the certificate will be valid before
                        {
                            System.Security.Cryptography.RSACryptoServiceProvider key = cert.PrivateKey as System.Security.Cryptography.RSACryptoServiceProvider;
                            using (System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed())
                            {
                                byte[] hashBytes1 = sha1.ComputeHash(data);
                                string rsaHashStringOID1 = System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1");
                                signatureData = key.SignHash(hashBytes1, rsaHashStringOID1);
                                outHashAlgorithm = @"RSA-SHA1";
                            }
                        }
                        else
                        {
                            throw Obnevio.BatchProcessor.ER.NewInvalidOperationException(212); 
                        }
                        
                    }

                }

                if (cert.PrivateKey is System.Security.Cryptography.DSACryptoServiceProvider)
                {
                    // DSA keys in non-legacy mode never try SHA-256; the cutoff check applies at
                    // once.
                    if (cert.NotAfter < SHA1CutoffDate) //we only support SHA1 signing if the certificate will be valid before
                    {
                        System.Security.Cryptography.DSACryptoServiceProvider key = cert.PrivateKey as System.Security.Cryptography.DSACryptoServiceProvider;
                        using (System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed())
                        {
                            byte[] hashBytes1 = sha1.ComputeHash(data);
                            string dsaHashStringOID1 = System.Security.Cryptography.CryptoConfig.MapNameToOID("SHA1");
                            signatureData = key.SignHash(hashBytes1, dsaHashStringOID1);
                            outHashAlgorithm = @"DSA-SHA1";
                        }
                    }
                    else
                    {
                        throw Obnevio.BatchProcessor.ER.NewInvalidOperationException(212);
                    }                        
                }
            }

            // The out value is assigned only here, so every path that returns sets it, left empty
            // when no key branch matched.
            hashAlgorithm = outHashAlgorithm;
            return signatureData;
        }

        /// <summary>
        /// Decodes the bytes as UTF-8 with external resolution off, then requires a root element
        /// named DocumentManifest with at least one direct ElecDoc child. A DocumentManifest root
        /// holding one ElecDoc passes, and any decode or parse error gives false instead of an
        /// exception.
        /// </summary>
        private static bool IsDataLFManifest(byte[] data)
        {
            bool isLFManifest = false;
            try
            {
                string str = System.Text.Encoding.UTF8.GetString(data);
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(str);
                System.Xml.XmlNodeList documentManifestNodeList = doc.SelectNodes("/DocumentManifest");
                System.Xml.XmlNodeList elecDocNodeList = doc.SelectNodes("/DocumentManifest/ElecDoc");
                int c1 = documentManifestNodeList.Count;
                int c2 = elecDocNodeList.Count;
                if (c1 == 1 && c2 >= 1)
                    isLFManifest = true;
            }
            catch (System.Exception)
            {
            }
            return isLFManifest;
        }

        /// <summary>
        /// Requires a root element BriefcaseSignature with exactly one direct BriefcaseDataHash
        /// child; two hash elements or a different root give false.
        /// </summary>
        private static bool IsBriefcaseManifest(System.Xml.XmlDocument xmlDoc)
        {
            bool isBriefcaseManifest = false;
            try
            {
                System.Xml.XmlNodeList briefcaseManifestNodeList = xmlDoc.SelectNodes("/BriefcaseSignature");
                System.Xml.XmlNodeList hashNodeList = xmlDoc.SelectNodes("/BriefcaseSignature/BriefcaseDataHash");
                int c1 = briefcaseManifestNodeList.Count;
                int c2 = hashNodeList.Count;
                if (c1 == 1 && c2 == 1)
                    isBriefcaseManifest = true;
            }
            catch (System.Exception)
            {
            }
            return isBriefcaseManifest;
        }
    }
}
