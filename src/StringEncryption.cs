/*
 * Encrypts and decrypts strings with TripleDES in ECB mode, keyed by the 16-byte MD5 hash of an
 * ASCII key string. Ciphertext travels as Base64 and plaintext as UTF-8. The one-argument
 * overloads pass the built-in _key to the two-argument ones. Every method catches exceptions and
 * returns text starting with "Wrong Input. " instead of throwing, so a caller must check the
 * returned text to detect failure.
 */
using System; 
using System.Text; 
using System.Security.Cryptography; 
/** 
 * 字符串加密解密 
 */ 
public class StringEncryption
{ 
    public StringEncryption()
    {
    } 
    private static string _key = "ENCRYPTION_KEY_PLACEHOLDER"; 
    /** 
      * 对字符串 strToEncrypt 使用TripleDES方式加密，内部加密密钥使用_key 
      * @param strToEncrypt 需要加密的字符串 
      * @return 返回加密过的字符串,如有异常返回非法信息 
      */ 
    public static string Encrypt(string strToEncrypt) 
    { 
        try 
        { 
            return Encrypt(strToEncrypt, _key); 
        } 
        catch (Exception e) 
        { 
            return "Wrong Input. " + e.Message; 
        } 
    } 
    /** 
     * 对字符串string进行解密处理，内部解密密钥使用_key 
     * @param strEncrypted 需要解密的加密字符串 
     * @return 返回解密过的字符串,如有异常返回非法信息 
     */ 
    public static string Decrypt(string strEncrypted) 
    { 
        try 
        { 
            return Decrypt(strEncrypted, _key); 
        } 
        catch (Exception e) 
        { 
            return "Wrong Input. " + e.Message; 
        } 
    } 
    /** 
     * 对字符串 strToEncrypt 使用TripleDES方式加密 
     * @param strToEncrypt 需要加密的字符串 
     * @return 返回加密过的字符串,如有异常返回非法信息 
     */ 
    public static string Encrypt(string strToEncrypt, string strKey) 
    { 
        try 
        { 
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
            byte[] byteKey, byteIn;

            string key = strKey;
            // MD5 yields 16 bytes, which is a valid TripleDES key size; non-ASCII characters in
            // the key become '?' before hashing.
            byteKey = hashMD5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(key)); 
            hashMD5 = null;

            des.Key = byteKey;
            // ECB uses no IV, which is why Decrypt can rebuild the transform from the key alone;
            // equal inputs with the same key give equal output.
            des.Mode = CipherMode.ECB; 
            byteIn = UTF8Encoding.UTF8.GetBytes(strToEncrypt); 
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(byteIn, 0, byteIn.Length)); 
        } 
        catch (Exception e) 
        { 
            return "Wrong Input. " + e.Message; 
        } 
    } 
    /** 
    * 对字符串strEncrypted进行解密 
    * @param strEncrypted 需要解密的加密字符串 
    * @return 返回解密过的字符串,如有异常返回非法信息 
    */ 
    public static string Decrypt(string strEncrypted, string strKey) 
    { 
        try 
        { 
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider hashMD5 = new MD5CryptoServiceProvider();
            byte[] byteKey, byteIn;
            
            string key = strKey;
            byteKey = hashMD5.ComputeHash(ASCIIEncoding.ASCII.GetBytes(key)); 
            hashMD5 = null;
            
            des.Key = byteKey;
            // Input must be Base64 made by Encrypt with the same key; bad Base64 or a padding
            // mismatch throws and comes back as the Wrong Input message.
            des.Mode = CipherMode.ECB; byteIn = Convert.FromBase64String(strEncrypted); 
            string result = UTF8Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(byteIn, 0, byteIn.Length));
                           
            des = null;
            return result; 
        } 
        catch (Exception e) 
        { 
            return "Wrong Input. " + e.Message; 
        } 
    } 
}
