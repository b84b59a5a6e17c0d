// LeanLoader stand-in: a small working replacement. load reads the bytes of the file that the URL names, relative
// to the program's folder, into a Texture2D; with setUseCache a later load of that URL is answered from the cache
// until its life, in seconds, runs out.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LLOptions {
	public Action<Texture2D> onLoad;
	public bool useCache;
	public double cacheLife;

	public LLOptions setOnLoad(Action<Texture2D> onLoad) {
		this.onLoad = onLoad;
		return this;
	}

	public LLOptions setUseCache(bool useCache) {
		this.useCache = useCache;
		return this;
	}

	public LLOptions setCacheLife(double seconds) {
		cacheLife = seconds;
		return this;
	}
}

public static class LeanLoader {
	static Dictionary<string, (Texture2D texture, DateTime until)> cache = new Dictionary<string, (Texture2D, DateTime)>();

	public static void load(string url, LLOptions options) {
		if(!options.useCache || !cache.TryGetValue(url, out var held) || held.until < DateTime.Now) {
			held = (new Texture2D { name = url, data = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, url)) }, DateTime.Now.AddSeconds(options.cacheLife));
			if(options.useCache) {
				cache[url] = held;
			}
		}
		options.onLoad(held.texture);
	}
}
