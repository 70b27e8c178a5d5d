namespace NGValidator
{
    using System;
    using System.IO;
    using System.Security.Cryptography;

    /// <summary>
    /// Marks the files that the rule engine writes with a hash of their content
    /// </summary>
    public static class Validator
    {
        /// <summary>
        /// Appends the SHA-256 hash of the file's content to the file as a closing XML comment
        /// </summary>
        /// <param name="filePath">
        /// The full path of the XML file
        /// </param>
        /// <returns>
        /// Returns true once the hash is written
        /// </returns>
        public static bool AddSelfHash(string filePath)
        {
            string hash = Convert.ToHexString(SHA256.HashData(File.ReadAllBytes(filePath)));
            File.AppendAllText(filePath, Environment.NewLine + "<!--" + hash + "-->");
            return true;
        }
    }
}
