/*
 * Builds the PostgreSQL connection string from configuration and appends a fixed user name. When
 * no password is present, it adds one decrypted from an app setting. GetConnectionPostG then opens
 * a connection with that string and points search_path at mbiz; SvConnection and
 * PgSqlConnectionSingleton get their connections this way. Protected helpers for dates,
 * pipe-joined lists and keyword checks are left for derived classes.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Devart.Data.PostgreSql;
using SelroTro.ClOgolneLokal;

namespace SelroTro.ClSwDb.SvDb
{
    public class SvDbManager
    {
        public static string NumerOpis = "typ#62mb";
        internal ILogger Log;
        private readonly string _csPostg = string.Empty;
        private string klucz = "<K1>";
        private const string szyfr = "<K2>";
        private readonly SymmetricAlgorithm _mobjCryptoService = new DESCryptoServiceProvider();
        public string Serwer = string.Empty;

        public SvDbManager()
        {
            Log = LogowanieBledow.Instance;
            
            if (ConfigurationManager.ConnectionStrings["PostgreSQL"] != null)
            {
                _csPostg = ConfigurationManager.ConnectionStrings["PostgreSQL"].ConnectionString;
                // This is appended straight after the configured text, so that text must end with
                // a semicolon for UID to stand as its own key.
                _csPostg += "UID=pgmbiz;";
            }

            // The match is case-sensitive, so only a literal "Password" stops the decrypted one
            // being added. With no configured connection string, nothing is appended.
            if (_csPostg != "" && _csPostg.IndexOf("Password") == -1)
            {
                var opisBazy = ConfigurationManager.AppSettings["FormStorage2"];
                // FormStorage2 must hold Base64 text, or Convert.FromBase64String in Decrypting
                // throws and the constructor fails.
                _csPostg += "Password=" + DajNazwe(opisBazy, NumerOpis) + ";";
            }
        }

       

        public PgSqlConnection GetConnectionPostG()
        {
            PgSqlConnection conn = null;
            PgSqlCommand kom = null;
            conn = new PgSqlConnection(_csPostg);
            conn.Unicode = true;
            conn.Open();

            // This lets unqualified names such as app_wersja in SvWersja resolve to mbiz. The
            // caller owns the returned open connection and must dispose it.
            kom = new PgSqlCommand("set search_path to mbiz", conn);
            kom.ExecuteNonQuery();

            // Serwer is overwritten on every call, so it reflects the latest connection made by
            // this manager.
            Serwer = conn.DataSource;

            return conn;
        }

        public string DajNazwe(string typDanych, string nazwa)
        {
            return Decrypting(typDanych, nazwa);
        }

        /// <summary>
        /// Zwracamy datę we wczesnej poranek wskazanego dnia
        /// </summary>
        protected DateTime ZwrocDatePolnoc(DateTime data)
        {
            var rok = data.Year;
            var miesiac = data.Month;
            var dzien = data.Day;

            // The time of day is dropped and Kind becomes Unspecified, so 2 p.m. on any day
            // becomes midnight at the start of that day.
            return new DateTime(rok, miesiac, dzien, 0, 0, 0);
        }

        /// <summary>
        /// Wynikiem jest ciąg wartości rozdzielonych znakiem | np. A|B
        /// </summary>
        protected string ZbudujStringDoListy(string[] wartosci)
        {
            // For {"A","B"} the loop builds "A|B|" and the trim gives "A|B"; an empty array skips
            // the trim and returns an empty string.
            var znaki = "";
            foreach (var znak in wartosci)
            {
                znaki += znak + "|";
            }

            if (znaki != "")
                znaki = znaki.Substring(0, znaki.Length - 1);

            return znaki;
        }

        private string Decrypting(string Source, string naz)
        {
            var max = klucz;

            byte[] inputByteArray = Convert.FromBase64String(Source);

            // Create a memory stream to the passed buffer.
            var ms = new MemoryStream(inputByteArray, 0, inputByteArray.Length);
            // Key and IV are both set from these bytes. StreamReader then decodes the plaintext,
            // using a byte order mark if present and otherwise UTF-8.
            byte[] bytesKey = GetLegalKey(max + szyfr);

            // Set the secret key for the DES algorithm.
            _mobjCryptoService.Key = bytesKey;

            // Set the initialization vector for the DES algorithm.
            _mobjCryptoService.IV = bytesKey;

            // Create a CryptoStream using the memory stream and the 
            // DES algorithm.
            ICryptoTransform decrypt = _mobjCryptoService.CreateDecryptor();
            var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Read);

            // Create a StreamReader using the CryptoStream.
            var sr = new StreamReader(cs);
            return sr.ReadToEnd();
        }

        /// <summary>
        /// Case-insensitive substring test: a field containing select, update, insert, delete or
        /// drop anywhere, even "Deleted" or "backdrop", throws with the field text in the message.
        /// A null field throws NullReferenceException instead.
        /// </summary>
        protected static void SprawdzSqlInjection(string pole)
        {
            if (pole.IndexOf("select", StringComparison.OrdinalIgnoreCase) != -1
                || pole.IndexOf("update", StringComparison.OrdinalIgnoreCase) != -1
                || pole.IndexOf("insert", StringComparison.OrdinalIgnoreCase) != -1
                || pole.IndexOf("delete", StringComparison.OrdinalIgnoreCase) != -1
                || pole.IndexOf("drop", StringComparison.OrdinalIgnoreCase) != -1)
                throw new Exception("SQL Injection " + pole);
        }

        /// <summary>
        /// Runs the same five-keyword test as SprawdzSqlInjection but returns the result instead of
        /// throwing.
        /// </summary>
        protected static bool CzySqlInjection(string pole)
        {
            if (pole.IndexOf("select", StringComparison.OrdinalIgnoreCase) != -1
                || pole.IndexOf("update", StringComparison.OrdinalIgnoreCase) != -1
                || pole.IndexOf("insert", StringComparison.OrdinalIgnoreCase) != -1
                || pole.IndexOf("delete", StringComparison.OrdinalIgnoreCase) != -1
                || pole.IndexOf("drop", StringComparison.OrdinalIgnoreCase) != -1)
                return true;

            return false;
        }


        #region private methods

        /// <summary>
        /// Starts at the first legal size's MinSize and adds SkipSize until the bit count covers
        /// the key, then right-pads with spaces to that many bytes. For example, MinSize 64 and a
        /// 5-character key (40 bits) gives 8 bytes. Non-ASCII characters become '?'.
        /// </summary>
        private byte[] GetLegalKey(string key)
        {
            string sTemp;
            if (_mobjCryptoService.LegalKeySizes.Length > 0)
            {
                int moreSize = _mobjCryptoService.LegalKeySizes[0].MinSize;
                while (key.Length*8 > moreSize)
                {
                    moreSize += _mobjCryptoService.LegalKeySizes[0].SkipSize;
                }

                sTemp = key.PadRight(moreSize/8, ' ');
            }
            else
                sTemp = key;

            return ASCIIEncoding.ASCII.GetBytes(sTemp);
        }

        #endregion


    }
}
