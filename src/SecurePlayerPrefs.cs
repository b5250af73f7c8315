using System;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// String preferences stored through Easy Save 2 under an MD5 of the key, with values encrypted.
/// </summary>
public static class SecurePlayerPrefs
{
	private static readonly string password = "ENCRYPTION_PASSWORD_PLACEHOLDER";
    
    /*
	Saves key and value.
	@param key the key
	@param value the value
	*/
	public static void SetString(string key, string value)
	{
		// A null value deletes the key, so GetString then returns the default.
		if(value == null)
		{
			DeleteKey(key);
			return;
		}
		Encrypter encrypter = new Encrypter();
		string encryptedValue = encrypter.Encrypt(value, password);
		ES2.Save(encryptedValue, HashedKey(key));
	}

	/*
	Returns the value saved with the key parameter. If the key is null, it returns the defaultValue. 
	If no value found, it returns the defaultValue.
	@param key the key
	@param defaultValue the default value
	@return the value
	*/
	public static string GetString(string key, string defaultValue = "")
	{
		if (key == null)
		{
			return defaultValue;
		}
		string hashedKey = HashedKey(key);
		if(ES2.Exists(hashedKey) == false)
		{
			return defaultValue;
		}
		Encrypter encrypter = new Encrypter();
		string encryptedValue = ES2.Load<string>(hashedKey);
		string decrypted;
		// Data that fails to decrypt yields the default instead of throwing.
		if(encrypter.TryDecrypt(encryptedValue, password, out decrypted))
		{
			return decrypted;
		}
		else
		{
			return defaultValue;
		}
	}

	/*
	Sets the int value using the key.
	@param key the key
	@param value the int value
	*/
	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	/*
	Gets the value for key. 
	@param key the key
	@param defaultValue the default value, if the value doesn't exist
	@return the int value
	*/
	public static int GetInt(string key, int defaultValue = 0)
	{
		// A stored value that is missing, empty or not a number gives defaultValue; parse failures
		// are logged.
		var value = GetString(key,string.Empty);
		if(string.IsNullOrEmpty(value))
		{
			return defaultValue;
		}
		try
		{
			return int.Parse(value);
		}
		catch(Exception e)
		{
			Debug.LogError(e);
			return defaultValue;
		}
	}
	
	/*
	Checks whether the key has a value attached.
	@param key the key
	@return true, if key exists
	*/
	public static bool HasKey(string key)
	{
		// A key holding an empty string reports as absent.
		return string.IsNullOrEmpty(GetString(key,string.Empty)) == false;
	}
	
	/*
	Deletes all keys.
	*/
	public static void DeleteAllKeys()
	{
		// Clears the whole default Easy Save folder, including data not written by this class.
		ES2.DeleteDefaultFolder();
	}
	
	/*
	Deletes the key.
	@param key The key
	*/
	public static void DeleteKey(string key)
	{
		string hashedKey = HashedKey(key);
		ES2.Delete(hashedKey);
	}
	
	/* 
	It returns the MD5 hash code of the key. It stores the hashed key, 
	so players couldn't find the encrypted key by finding the string in binary.
	@param key The key.
	@return the hash code for the key.
	*/
	
	private static string HashedKey(string key)
	{
		return StringUtility.Md5Sum(key);
	}

}
