/*
 * Uploads four images of one check (front and rear JPEG, front and rear TIFF), each through its
 * own uploader. It then packs the returned object keys and the check's fields into a JSON object.
 * runUpload must run before convertToJson, because the keys are only set during upload.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ZalleRo.AmazonS3 {
	class AmazonCheckMetadata {

		private InputCheckData inputCheckData;
		/// <summary>
		/// The constructor adds the uploaders in a fixed order (front JPEG, rear JPEG, front TIFF,
		/// rear TIFF), and convertToJson reads them back by index 0 to 3.
		/// </summary>
		private List<AmazonSingleFileUploader> imageFilesUploaders = new List<AmazonSingleFileUploader>();

		public AmazonCheckMetadata(Configuration configuration, InputCheckData inputCheckData) {
			this.inputCheckData = inputCheckData;
			imageFilesUploaders.Add(new AmazonSingleFileUploader(configuration, inputCheckData.m_fetcher.JpegFront.FullPath));
			imageFilesUploaders.Add(new AmazonSingleFileUploader(configuration, inputCheckData.m_fetcher.JpegRear.FullPath));
			imageFilesUploaders.Add(new AmazonSingleFileUploader(configuration, inputCheckData.m_fetcher.TiffFront.FullPath));
			imageFilesUploaders.Add(new AmazonSingleFileUploader(configuration, inputCheckData.m_fetcher.TiffRear.FullPath));
		}

		public bool runUpload() {
			bool allUploaded = true;
			try {
				// Each uploader reports failure by returning false, which is recorded here; this
				// also returns false when one throws, and stops the remaining uploads at that
				// point.
				imageFilesUploaders.ForEach(u => { if (!u.uploadToAmazon()) allUploaded = false; });
			} catch (System.Exception e) {
				ZalleRoAPI.s_logger.Error("populateArchivesGrid: exception occurred during archive folder processing; " + e.Message + ", " + e.StackTrace);
				return false;
			}
			return allUploaded;
		}

		public JObject convertToJson() {
			dynamic obj = new JObject();
			// BlobKey is null for a file whose upload failed (uploadToAmazon clears it).
			obj.frontJpeg200 = imageFilesUploaders[0].BlobKey;
			obj.rearJpeg200 = imageFilesUploaders[1].BlobKey;
			obj.frontTiff200 = imageFilesUploaders[2].BlobKey;
			obj.rearTiff200 = imageFilesUploaders[3].BlobKey;
			obj.amount = inputCheckData.Amount.ToString();
			// The date is written as a two-digit day, a two-digit month and a four-digit year,
			// joined by hyphens.
			obj.checkDate = inputCheckData.Date.ToString("dd-MM-yyyy");
			obj.bank = inputCheckData.BankNumber;
			obj.branch = inputCheckData.BranchNumber;
			obj.account = inputCheckData.AccountNumber;
			obj.checkNumber = inputCheckData.CheckNumber;
			obj.peula = inputCheckData.OperationCode;

			return obj;
		}

	}
}
