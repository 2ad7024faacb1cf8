namespace ZalleRo.AmazonS3 {
	class AmazonCheckMetadataBuilder {

		private Configuration configuration;

		public AmazonCheckMetadataBuilder(Configuration configuration) {
			this.configuration = configuration;
		}

		/// <summary>
		/// Callers get the metadata only when every upload succeeded, else null.
		/// </summary>
		public AmazonCheckMetadata buildMetadata(InputCheckData inputCheckData) {
			AmazonCheckMetadata amazonCheckMetadata = new AmazonCheckMetadata(configuration, inputCheckData);
			return amazonCheckMetadata.runUpload() ? amazonCheckMetadata : null;

		}
	}
}
