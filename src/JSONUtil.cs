/*
 * Checks whether a JSON value is an object holding the given key, returning false for null or
 * non-object input.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

namespace NekoKaidan
{
	public class JSONUtil {
		
		public static bool JsonDataContainsKey(JsonData json, string key){
			if (json == null) {
				return false;
			}
			if (!json.IsObject) {					
				return false;
			}
			
			IDictionary dictionary = (IDictionary)json;
			if (dictionary == null) {
				return false;
			}
			
			return dictionary.Contains (key);
		}
	}
}
