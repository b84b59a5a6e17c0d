// Facebook SDK stand-in (a sign-in service): a plain stand-in with no network. IsLoggedIn is false until the
// start or a test sets it; API answers a Graph path from the file of that path, query left off, under graphFolder.
using System;
using System.IO;

namespace Facebook.Unity {
	public enum HttpMethod { GET }

	public class GraphResult {
		public string Error;
		public string RawResult;
	}

	public static class FB {
		public static bool IsLoggedIn;
		public static string graphFolder = Path.Combine(AppContext.BaseDirectory, "stubs", "graph");

		public static void API(string query, HttpMethod method, Action<GraphResult> callback) {
			string file = Path.Combine(graphFolder, query.Split('?')[0] + ".json");
			if(File.Exists(file)) {
				callback(new GraphResult { RawResult = File.ReadAllText(file) });
			}
			else {
				callback(new GraphResult { Error = "No Graph answer for " + query });
			}
		}
	}
}
