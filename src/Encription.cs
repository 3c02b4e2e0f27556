using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

// The data map file: an object written with XmlSerializer, encrypted with AES.
// The file holds the 16-byte IV, then the cipher text; the AES key is the SHA-256 of the key number.
public static class Encription
{
    public static object CreateDecriptFile(string path, Type type, int key)
    {
        try
        {
            using (FileStream _FileStream = File.OpenRead(path))
            using (Aes _Aes = CreateAes(key))
            {
                byte[] _IV = new byte[16];
                if (_FileStream.Read(_IV, 0, _IV.Length) != _IV.Length)
                    return null;
                _Aes.IV = _IV;
                using (CryptoStream _CryptoStream = new CryptoStream(_FileStream, _Aes.CreateDecryptor(), CryptoStreamMode.Read))
                    return new XmlSerializer(type).Deserialize(_CryptoStream);
            }
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static void CreateEncriptFile(string path, object obj, int key)
    {
        using (FileStream _FileStream = File.Create(path))
        using (Aes _Aes = CreateAes(key))
        {
            _FileStream.Write(_Aes.IV, 0, _Aes.IV.Length);
            using (CryptoStream _CryptoStream = new CryptoStream(_FileStream, _Aes.CreateEncryptor(), CryptoStreamMode.Write))
                new XmlSerializer(obj.GetType()).Serialize(_CryptoStream, obj);
        }
    }

    private static Aes CreateAes(int key)
    {
        Aes _Aes = Aes.Create();
        using (SHA256 _SHA256 = SHA256.Create())
            _Aes.Key = _SHA256.ComputeHash(Encoding.UTF8.GetBytes(key.ToString()));
        return _Aes;
    }
}
