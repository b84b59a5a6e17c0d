using System.Text.Json;

namespace Types {
	public static class Util {
		// The Graph path of a user's picture at the size given, asking for its URL rather than a redirect.
		public static string GetPictureURL(string userId, int width, int height) {
			return userId + "/picture?width=" + width + "&height=" + height + "&redirect=false";
		}

		// Reads data.url from the Graph answer for a picture.
		public static string DeserializePictureURLString(string response) {
			return JsonDocument.Parse(response).RootElement.GetProperty("data").GetProperty("url").GetString();
		}
	}
}
