/*
 * Parses the static json text on each call and returns the string under key, or null while json is
 * unset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JsonTools {

	public static string json;

	public static string getString(string key){
		if (json != null) {
			IDictionary dic = MiniJSON.Json.Deserialize(json) as IDictionary;
			return (string)dic[key];
		}
		return null;
	}
}
