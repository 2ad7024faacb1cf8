/*
 * Uploads one local file in two HTTP steps. First, a GET to the workspace's check-image endpoint
 * returns JSON holding a "putUrl" and an "objKey". Second, a PUT sends the file's bytes to that
 * putUrl. Both requests come from createRequest, which is inherited from HttpFactory. BlobKey
 * keeps the object key after a successful upload. When the upload reports false, BlobKey is left
 * null. Exceptions other than WebException raised during the PUT are not caught here and reach the
 * caller.
 */
using System;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using ZalleRo.Http;

namespace ZalleRo.AmazonS3 {
	class AmazonSingleFileUploader : HttpFactory {

		public string BlobKey { get; set; }

		private string imageFileName;
		private string uploadUrl;

		public AmazonSingleFileUploader(Configuration configuration, string imageFileName) : base(configuration) {
			this.imageFileName = imageFileName;
		}

		/// <summary>
		/// Returns true only when both putUrl and objKey came back non-empty. The stored uploadUrl
		/// is the address used by the PUT that follows.
		/// </summary>
		private bool getAmazonUrlForFileUpload() {
			try {
				string url = getBaseAmazonUrl() + m_configuration.m_hw.WorkspaceId + "/in/checks/images/s3";

				HttpWebRequest request = createRequest(url, "GET");

				using (WebResponse response = request.GetResponse()) {
					using (StreamReader reader = new StreamReader(response.GetResponseStream())) {
						string s = reader.ReadToEnd();
						dynamic o = JsonConvert.DeserializeObject(s);
						uploadUrl = o["putUrl"];
						BlobKey = o["objKey"];

						return BlobKey.NonEmpty() && uploadUrl.NonEmpty();
					}
				}
			} catch (WebException e) {
				e.Log();
			} catch (System.Exception e) {
				ZalleRoAPI.s_logger.Error("getAmazonUrlForFileUpload: exception occurred: " + e.Message + ", stack: " + e.StackTrace);
			}
			return false;
		}

		public bool uploadToAmazon() {
			// The file is checked before the address is requested; on failure BlobKey is cleared.
			if (!File.Exists(imageFileName) || !getAmazonUrlForFileUpload()) {
				BlobKey = null;
				return false;
			}

			try {
				byte[] fileToSend = File.ReadAllBytes(imageFileName);
				HttpWebRequest request = createRequest(uploadUrl, "PUT");
				request.ContentType = "application/octet-stream";
				// The length is set to the exact byte count before the request stream is opened,
				// so the body is sent with a known size.
				request.ContentLength = fileToSend.Length;

				using (Stream requestStream = request.GetRequestStream()) {
					requestStream.Write(fileToSend, 0, fileToSend.Length);
				}

				// HttpWebRequest throws WebException for error statuses, so reaching this log line
				// means the server accepted the upload.
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
					ZalleRoAPI.s_logger.Debug(string.Format("uploadToAmazon: Server returned: {0} {1}", (int)response.StatusCode, response.StatusCode));
				}

				return true;
			} catch (WebException ex) {
				ZalleRoAPI.s_logger.Error("uploadToAmazon: Upload failed");
				// An HTTP error status comes with a response whose body is logged. A connection
				// failure has no response, so only the message is logged.
				if (ex.Response != null) {
					using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream())) {
						string s = reader.ReadToEnd();
						ZalleRoAPI.s_logger.Error("Server response: " + s);
					}
				} else {
					ZalleRoAPI.s_logger.Error(ex.Message);
				}
			}

			BlobKey = null;
			return false;
		}

	}
}
