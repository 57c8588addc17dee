/*
 * Static hashing and Base64 helpers used when building signed network payloads. The MD5 hash reads
 * the input through Encoding.Default, while Base64 encoding and decoding use UTF-8. Non-ASCII text
 * may therefore hash from different bytes than the ones it is encoded as.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class Net_Encryption : MonoBehaviour {
	
	public const string MD5_SEED = "*MD5_SEED_PLACEHOLDER*";
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static string getMD5Hash(string input)
	{ 
       //Use input string to calculate MD5 hash
		MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] inputBytes = Encoding.Default.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);
 
        // Convert the byte array to hexadecimal string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // "x2" gives two lowercase hex digits per byte, so the 16-byte MD5 becomes 32
            // characters.
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }
	
	public static bool verifyMd5Hash(string input, string hash)
	{
	    // Hash the input.
	    string hashOfInput = getMD5Hash(input);
	 
	    // Create a StringComparer an compare the hashes.
	    StringComparer comparer = StringComparer.OrdinalIgnoreCase;
		
	    // The comparison ignores case, so an uppercase hex hash still matches the lowercase output
	    // of getMD5Hash.
	    if (comparer.Compare(hashOfInput, hash) == 0)
	    {
	        return true;
	    }
	    else
	    {
	        return false;
	    }
	}
		
	public static string base64Encode(string data)
	{ 
		try 
		{ 
			byte[] encData_byte = new byte[data.Length]; 
			encData_byte = System.Text.Encoding.UTF8.GetBytes(data); 
			string encodedData = System.Convert.ToBase64String(encData_byte); 
			return encodedData; 
		} 
		catch(System.Exception e) 
		{ 
			// Only the original message is kept; the original exception is not attached as an
			// inner exception.
			throw new System.Exception("Error in base64Encode" + e.Message); 
		} 
	}
	
	public static string base64Decode(string data) 
	{ 
		try 
		{ 
			System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding(); 
			System.Text.Decoder utf8Decode = encoder.GetDecoder(); 
			// Input that is not valid Base64 throws here and is rethrown as a generic Exception.
			byte[] todecode_byte = System.Convert.FromBase64String(data); 
			int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length); 
			char[] decoded_char = new char[charCount]; 
			utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0); 
			string result = new String(decoded_char); 
			return result; 
		} 
		catch(System.Exception e) 
		{ 
			throw new System.Exception("Error in base64Decode" + e.Message); 
		} 
	}
}
