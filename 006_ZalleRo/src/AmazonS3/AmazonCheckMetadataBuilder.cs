namespace ZalleRo.AmazonS3 {
	class AmazonCheckMetadataBuilder {

		private Configuration configuration;

		public AmazonCheckMetadataBuilder(Configuration configuration) {
			this.configuration = configuration;
		}

		/// <summary>
		/// The result of runUpload is ignored; callers get the metadata whether or not the uploads
		/// succeeded.
		/// </summary>
		public AmazonCheckMetadata buildMetadata(InputCheckData inputCheckData) {
			AmazonCheckMetadata amazonCheckMetadata = new AmazonCheckMetadata(configuration, inputCheckData);
			amazonCheckMetadata.runUpload();
			return amazonCheckMetadata;

		}
	}
}
