/*
 * Turns a list of SMTP server settings into one encrypted Base64 string and back. Encrypt writes
 * host, port, user name and password per server, each followed by a newline, and AES-encrypts the
 * whole text with a key derived from the passphrase. Decrypt reverses this, regrouping the fields
 * in fours. It returns an empty list when decryption fails or the field count does not fit. Both
 * directions must use the same passphrase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Mailer
{
    public class ServerSettingsCrypter
    {
        string key;
        /// <summary>
        /// Fields must not contain this character; otherwise the groups of four shift.
        /// </summary>
        char splitter;

        public ServerSettingsCrypter(string key)
        {
            this.key = key;
            this.splitter = '\n';
        }

        public string Encrypt(List<SMTP_ServerSettings> serverSettings)
        {
            string clearTxt="";
            for(int i=0; i<serverSettings.Count; ++i)
            {
                clearTxt += serverSettings[i].Host + splitter;
                clearTxt += serverSettings[i].Port.ToString() + splitter;
                clearTxt += serverSettings[i].UserName + splitter;
                clearTxt += serverSettings[i].Password + splitter;
            }
            return AES_Encrypt(clearTxt, key);
        }

        public List<SMTP_ServerSettings> Decrypt(string s)
        {
            List<SMTP_ServerSettings> settings = new List<SMTP_ServerSettings>();
            // A failed decryption returns "", which splits into one empty element. After the
            // trailing element is removed, the count is 0 and the method returns an empty list.
            List<string> serverDataStrings = (AES_Decrypt(s, key).Split(splitter)).ToList();
            //remove last empty element
            serverDataStrings.RemoveAt(serverDataStrings.Count-1);

            // For example, two servers give 8 fields plus a trailing empty element. After removal
            // 8 remain, 8 % 4 == 0, and two settings are built.
            if (serverDataStrings.Count == 0 || (serverDataStrings.Count % 4 != 0))
            {
                return settings;
            }

            for (int i=0; i<serverDataStrings.Count; i+=4)
            {
                var m = new SMTP_ServerSettings();
                m.Host = serverDataStrings[i];
                // A non-numeric port throws a FormatException out of Decrypt; it is not caught
                // here.
                m.Port = System.Convert.ToInt32(serverDataStrings[i+1]);
                m.UserName = serverDataStrings[i + 2];
                m.Password = serverDataStrings[i + 3];
                settings.Add(m);
            }
            return settings;
        }

        public static string AES_Encrypt(string input, string pass)
        {
            RijndaelManaged AES = new RijndaelManaged();
            MD5CryptoServiceProvider hash = new MD5CryptoServiceProvider();
            try
            {
                byte[] keyArr = new byte[32];

                byte[] hash_byte = hash.ComputeHash(Encoding.ASCII.GetBytes(pass));
                // Key layout: bytes 0 to 14 come from MD5 bytes 0 to 14, the second copy puts MD5
                // bytes 0 to 15 into bytes 15 to 30, and byte 31 keeps its initial zero.
                Array.Copy(hash_byte, 0, keyArr, 0, 16);
                Array.Copy(hash_byte, 0, keyArr, 15, 16);
                AES.Key = keyArr;

                AES.Mode = CipherMode.ECB;
                ICryptoTransform encryptor = AES.CreateEncryptor();
                byte[] Buffer = Encoding.UTF8.GetBytes(input);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(Buffer, 0, Buffer.Length));
            }
            catch (Exception ex)
            {
                return ex + "error";
            }
        }

        public static string AES_Decrypt(string input, string pass)
        {
            RijndaelManaged AES = new RijndaelManaged();
            MD5CryptoServiceProvider hash = new MD5CryptoServiceProvider();
            try
            {
                byte[] keyArr = new byte[32];

                byte[] hash_byte = hash.ComputeHash(Encoding.ASCII.GetBytes(pass));
                Array.Copy(hash_byte, 0, keyArr, 0, 16);
                Array.Copy(hash_byte, 0, keyArr, 15, 16);
                AES.Key = keyArr;

                AES.Mode = CipherMode.ECB;
                ICryptoTransform decryptor = AES.CreateDecryptor();
                byte[] Buffer = Convert.FromBase64String(input);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(Buffer, 0, Buffer.Length));
            }
            catch (Exception)
            {
                // Bad Base64, a wrong passphrase or padding errors all end up here as an empty
                // string.
                return "";
            }
        }

    }//eo
}//eons
