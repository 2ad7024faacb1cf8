/*
 * Sends cheque data and images from this terminal to a remote workspace HTTP API and reads back
 * the ids the service assigns. Request URLs are built from getBaseUrl plus the configured
 * workspace id, and the instance methods share the configuration given to the constructor.
 * depositToChex builds per-cheque metadata in parallel tasks and posts it as one JSON list.
 * getCheckByMicr looks a cheque up by its bank-line numbers and copies corrected numbers back.
 * createTransactionChecks posts images and fields as one multipart form and stores the returned
 * ids on matching inputs, and depositCheck posts a deposit that refers to a cheque by its CheckId.
 * Failures are mostly logged and reported as false or null.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.IO.Compression;
using Ionic.Zip;
using System.Diagnostics;
using System.Data;

using WinSCP;
using NLog;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Cab;

using System.Globalization;
using ZalleRo.Http;

namespace ZalleRo
	{
	public class ChexDeposit : HttpFactory
		{
		/// <summary>
		/// Returns the configuration object given to the constructor.
		/// </summary>
		public Configuration InputConfiguration
			{
			get { return m_configuration; }
			}

		/// <summary>
		/// The configuration is handed to the base class and also kept here, because every URL and
		/// header field below reads m_configuration.m_hw.
		/// </summary>
		public ChexDeposit( Configuration configuration ) : base( configuration )
			{
			m_configuration = configuration;
			}

		/// <summary>
		/// Returns false without any network call when the API key is empty. Otherwise the result
		/// is whatever uploadChecksToAmazon reports for the whole list.
		/// </summary>
		public bool depositToChex( AcceptorAccountData acceptorAccountData, List<InputCheckData> checkDataList )
			{
			if ( !m_configuration.m_hw.ApiKey.NonEmpty() )
				{
				ZalleRoAPI.s_logger.Warn( "Got invalid API key for Chex. Bailing out" );

				return false;
				}

			//check if we need to upload files to S3 bucket
			bool bWasCheckUploaded = uploadChecksToAmazon( acceptorAccountData, checkDataList );
			if ( !bWasCheckUploaded )
				{
				return false;
				}

			return true;
			}

		/// <summary>
		/// Static entry point that loads the configuration by file name on every call. When
		/// FetchFromChex is off it returns false, the same value as a failed lookup, so callers
		/// cannot tell the two cases apart.
		/// </summary>
		public static bool getCheckByMicrInterface( InputCheckData icd )
			{
			Configuration configuration = Configuration.reloadConfiguration( "CI3GS_config.xml" );

			if ( !configuration.m_hw.FetchFromChex )
				{
				return false;
				}

			ChexDeposit chexDeposit = new ChexDeposit( configuration );

			return chexDeposit.getCheckByMicr( icd );
			}

		/// <summary>
		/// Fills icd.CheckId from the service and, when the server's account or check number
		/// differs from the local one, overwrites those numbers and sets
		/// DataChangedDuringImageFetch. Returns false on an empty workspace id, an empty base URL,
		/// or any request or parse failure.
		/// </summary>
		public bool getCheckByMicr( InputCheckData icd )
			{
			ZalleRoAPI.s_logger.Debug( "getCheckByMicr start" );

			ZalleRoAPI.s_logger.Debug( String.Format( "getCheckByMicr check data: CheckNumber = {0}, AccountNumber = {1}", icd.CheckNumber, icd.AccountNumber ) +
				String.Format( ", BankNumber = {0}, BranchNumber = {1}", icd.BankNumber, icd.BranchNumber ) );

			// The workspace id is a path segment of the URL, so an empty one could never address a
			// valid resource.
			if ( !m_configuration.m_hw.WorkspaceId.NonEmpty() )
				{
				ZalleRoAPI.s_logger.Debug( "getCheckByMicr got empty WorkspaceId. Bailing out" );

				return false;
				}

			// getBaseUrl yields null when MobileUrl is empty, and the method stops here before
			// building the URL.
			string baseUrl = getBaseUrl();
			if ( baseUrl == null )
				{
				return false;
				}

			try
				{
				// The four bank-line numbers become path segments in order bank, branch, account,
				// check. For example, bank 12, branch 345, account 678 and check 9 give
				// ".../in/check/micr/12/345/678/9".
				string uriString = String.Format( "{0}{1}/in/check/micr/{2}", baseUrl, m_configuration.m_hw.WorkspaceId, icd.BankNumber ) + 
					String.Format( "/{0}/{1}/{2}", icd.BranchNumber, icd.AccountNumber, icd.CheckNumber );

				// ServicePointManager is process-wide, so this TLS 1.2 setting also applies to
				// later requests made anywhere in the process.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

				HttpWebRequest request = (HttpWebRequest) HttpWebRequest.Create( uriString );
				request.Method = "GET";
				// Timeout is in milliseconds. A timeout raises WebException, which is caught below
				// and returns false.
				request.Timeout = 5000;
				addAuthorisationHeader( request );

				using ( WebResponse response = request.GetResponse() )
					{
					using ( StreamReader reader = new StreamReader( response.GetResponseStream() ) )
						{
						string responseJsonString = reader.ReadToEnd();

						dynamic jsonPayload = JsonConvert.DeserializeObject( responseJsonString );
						// CheckId is assigned before the numbers are read. A missing or
						// non-numeric "account" or "checkNumber" then throws into the general
						// catch, with CheckId already updated.
						icd.CheckId = jsonPayload[ "checkID" ];

						long newAccountNumber = jsonPayload[ "account" ];
						long newCheckNumber = jsonPayload[ "checkNumber" ];
						// Example: local account 123 and server account 1234 give
						// icd.AccountNumber = 1234 and the changed flag set. Equal numbers leave
						// the flag untouched.
						if ( newAccountNumber != icd.AccountNumber || newCheckNumber != icd.CheckNumber )
							{
							ZalleRoAPI.s_logger.Debug( "getCheckByMicr: update check data: " + String.Format( "AccountNumber({0}->{1})", icd.AccountNumber, newAccountNumber ) +
								String.Format( ", CheckNumber({0}->{1})", icd.CheckNumber, newCheckNumber ) );

							// Got better data. Update the original data
							icd.AccountNumber = newAccountNumber;
							icd.CheckNumber = newCheckNumber;
							icd.DataChangedDuringImageFetch = true;
							}
						}
					}
				}
			catch ( WebException e )
				{
				// GetResponse raises WebException for timeouts, connection errors and non-success
				// HTTP statuses alike.
				e.Log();

				return false;
				}
			catch ( Exception ex )
				{
				ZalleRoAPI.s_logger.Error( "performHttpRequests: exception occurred: " + ex.Message + ", stack: " + ex.StackTrace );

				return false;
				}

			ZalleRoAPI.s_logger.Debug( "getCheckByMicr end" );

			return true;
			}

		/// <summary>
		/// Reads the whole file into memory and stores it under key with only the file name, not
		/// the directory. A missing file makes FileStream throw, and a repeated key makes
		/// Dictionary.Add throw. Both propagate to the caller's catch.
		/// </summary>
		void addFileToPostParams( Dictionary<string, object> postParameters, string key, string fileName )
			{
			var name = Path.GetFileName( fileName );
			FileStream fs = new System.IO.FileStream( fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read );
			byte[] file = new Byte[ fs.Length ];
			fs.Read( file, 0, file.Length );
			fs.Close();
			postParameters.Add( key, new FileParameter( file, name, "application/octet-stream" ) );

			}

		/// <summary>
		/// Builds the flat field set for the multipart upload: four top-level fields, then per
		/// cheque four image files and six bank-line values. Any exception, such as an unreadable
		/// image, discards the partly built dictionary and returns null.
		/// </summary>
		Dictionary<string, object> addCreateTransactionChecksHeaders( List<InputCheckData> inputCheckDataList )
			{
			ZalleRoAPI.s_logger.Debug( "addCreateTransactionChecksHeaders start" );

			Dictionary<string, object> postParameters = new Dictionary<string, object>();
			postParameters.Add( "terminal", m_configuration.m_hw.TerminalId );
			postParameters.Add( "from", m_configuration.m_hw.WorkspaceId );
			// WorkspaceId is sent both as "from" and as "data".
			postParameters.Add( "details", "None" );
			postParameters.Add( "data", m_configuration.m_hw.WorkspaceId );

			try
				{
				for ( int i = 0; i < inputCheckDataList.Count; ++i )
					{
					InputCheckData icd = inputCheckDataList[ i ];

					ZalleRoAPI.s_logger.Debug( String.Format( "addCreateTransactionChecksHeaders add check data: CheckNumber = {0}, AccountNumber = {1}", icd.CheckNumber, icd.AccountNumber ) +
						String.Format( ", BankNumber = {0}, BranchNumber = {1}", icd.BankNumber, icd.BranchNumber ) );

					string prefix = String.Format( "checks[{0}]", i );

					// The keys form checks[i].field, so the index i ties each cheque's four images
					// to its bank-line fields in the multipart body. Any missing image file throws,
					// and no form is returned.
					addFileToPostParams( postParameters, prefix + ".frontJpeg100", icd.m_fetcher.JpegFront.FullPath );

					addFileToPostParams( postParameters, prefix + ".rearJpeg100", icd.m_fetcher.JpegRear.FullPath );

					addFileToPostParams( postParameters, prefix + ".frontTiff200", icd.m_fetcher.TiffFront.FullPath );

					addFileToPostParams( postParameters, prefix + ".rearTiff200", icd.m_fetcher.TiffRear.FullPath );

					postParameters.Add( prefix + ".amount", icd.Amount );
					// No culture is passed, so the '/' in this format is replaced by the current
					// culture's date separator.
					postParameters.Add( prefix + ".checkDate", icd.Date.ToString( "dd/MM/yyyy" ) );
					postParameters.Add( prefix + ".bank", icd.BankNumber );
					postParameters.Add( prefix + ".branch", icd.BranchNumber );
					postParameters.Add( prefix + ".account", icd.AccountNumber );
					postParameters.Add( prefix + ".checkNumber", icd.CheckNumber );
					}
				}
			catch ( Exception ex )
				{
				ZalleRoAPI.s_logger.Error( "addCreateTransactionChecksHeaders exception caught: " + ex.Message + ", " + ex.StackTrace );

				return null;
				}
			
			ZalleRoAPI.s_logger.Debug( "addCreateTransactionChecksHeaders end" );

			return postParameters;
			}

		/// <summary>
		/// Shared by every part header and text value written into the multipart body.
		/// </summary>
		private static readonly Encoding encoding = Encoding.UTF8;
		/// <summary>
		/// Builds the whole multipart body in memory, then posts it. A new GUID per call gives a
		/// fresh boundary, so each request is self-delimiting.
		/// </summary>
		public HttpWebResponse MultipartFormDataPost( string postUrl, string userAgent, Dictionary<string, object> postParameters )
			{
			// The "N" format yields 32 hex digits without dashes, so the boundary is ten dashes
			// followed by 32 hex characters.
			string formDataBoundary = String.Format( "----------{0:N}", Guid.NewGuid() );
			string contentType = "multipart/form-data; boundary=" + formDataBoundary;

			byte[] formData = GetMultipartFormData( postParameters, formDataBoundary );

			return PostForm( postUrl, userAgent, contentType, formData );
			}

		/// <summary>
		/// Sends formData as the request body and returns the raw response. A non-success status
		/// surfaces as WebException from GetResponse, and the caller handles it.
		/// </summary>
		private HttpWebResponse PostForm( string postUrl, string userAgent, string contentType, byte[] formData )
			{
			ZalleRoAPI.s_logger.Debug( "PostForm start" );

			HttpWebRequest request = WebRequest.Create( postUrl ) as HttpWebRequest;

			request.Timeout = 5000;
			addAuthorisationHeader( request );

			if ( request == null )
				{
				throw new NullReferenceException( "request is not a http request" );
				}

			// Set up the request properties.
			request.Method = "POST";
			request.ContentType = contentType;
			// ContentLength must equal the byte count written below, or the request stream rejects
			// the write or the request cannot complete.
			request.ContentLength = formData.Length;

			addAuthorisationHeader( request );

			// Send the form data to the request.
			using ( Stream requestStream = request.GetRequestStream() )
				{
				requestStream.Write( formData, 0, formData.Length );
				requestStream.Close();
				}

			ZalleRoAPI.s_logger.Debug( "PostForm end" );

			return request.GetResponse() as HttpWebResponse;
			}

		/// <summary>
		/// Holds one file part. A null FileName or ContentType is replaced in GetMultipartFormData
		/// by the field key and "application/octet-stream".
		/// </summary>
		private class FileParameter
			{
			public byte[] File { get; set; }
			public string FileName { get; set; }
			public string ContentType { get; set; }
			public FileParameter( byte[] file ) : this( file, null )
				{
				}
			public FileParameter( byte[] file, string filename )
				: this( file, filename, null )
				{
				}
			public FileParameter( byte[] file, string filename, string contenttype )
				{
				File = file;
				FileName = filename;
				ContentType = contenttype;
				}
			}


		/// <summary>
		/// Parts are written in dictionary enumeration order. Each part is "--boundary", its
		/// headers, a blank line and then the value, parts are separated by CRLF, and a closing
		/// "--boundary--" line ends the body. Example with fields a=1 and b=2:
		/// "--B\r\n...name=\"a\"\r\n\r\n1\r\n--B\r\n...name=\"b\"\r\n\r\n2\r\n--B--\r\n".
		/// </summary>
		private static byte[] GetMultipartFormData( Dictionary<string, object> postParameters, string boundary )
			{
			Stream formDataStream = new System.IO.MemoryStream();
			bool needsCLRF = false;

			foreach ( var param in postParameters )
				{
				// Add a CRLF to allow multiple parameters to be added.
				// Skip it on the first parameter, add it to subsequent parameters.
				if ( needsCLRF )
					formDataStream.Write( encoding.GetBytes( "\r\n" ), 0, encoding.GetByteCount( "\r\n" ) );

				needsCLRF = true;

				if ( param.Value is FileParameter )
					{
					FileParameter fileToUpload = (FileParameter) param.Value;

					// Add just the first part of this param, since we will write the file data directly to the Stream
					string header = string.Format( "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
						boundary,
						param.Key,
						fileToUpload.FileName ?? param.Key,
						fileToUpload.ContentType ?? "application/octet-stream" );

					formDataStream.Write( encoding.GetBytes( header ), 0, encoding.GetByteCount( header ) );

					// Write the file data directly to the Stream, rather than serializing it to a string.
					formDataStream.Write( fileToUpload.File, 0, fileToUpload.File.Length );
					}
				else
					{
					// Non-file values are turned into text by string.Format, so numbers such as
					// Amount follow the current culture's formatting.
					string postData = string.Format( "--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
						boundary,
						param.Key,
						param.Value );

					formDataStream.Write( encoding.GetBytes( postData ), 0, encoding.GetByteCount( postData ) );
					}
				}

			// Add the end of the request.  Start with a newline
			string footer = "\r\n--" + boundary + "--\r\n";
			formDataStream.Write( encoding.GetBytes( footer ), 0, encoding.GetByteCount( footer ) );

			// Dump the Stream into a byte[]
			formDataStream.Position = 0;
			byte[] formData = new byte[ formDataStream.Length ];
			formDataStream.Read( formData, 0, formData.Length );
			formDataStream.Close();

			return formData;
			}

		/// <summary>
		/// Asks the service for an upload target and returns its "putUrl" and "objKey" as a pair.
		/// Any web or parse failure is logged and yields null.
		/// </summary>
		private Tuple<string, string> getAmazonUrlForFileUpload()
			{
			try
				{
				string uriString = getBaseUrl() + m_configuration.m_hw.WorkspaceId + "/in/checks/images/s3" ;

				HttpWebRequest request = createRequest( uriString, "GET" );

				using ( WebResponse response = request.GetResponse() )
					{
					using ( StreamReader reader = new StreamReader( response.GetResponseStream() ) )
						{
						string responseJsonString = reader.ReadToEnd();

						dynamic jsonPayload = JsonConvert.DeserializeObject( responseJsonString );

						string putUrl = jsonPayload[ "putUrl" ];

						string objKey = jsonPayload[ "objKey" ];

						return new Tuple<string, string>( putUrl, objKey );
						}
					}
				}
			catch ( WebException e )
				{
				e.Log();

				return null;
				}
			catch ( Exception ex )
				{
				ZalleRoAPI.s_logger.Error( "getUrlForFileUpload: exception occurred: " + ex.Message + ", stack: " + ex.StackTrace );

				return null;
				}
			}
    

		/// <summary>
		/// Starts one task per cheque to build its metadata, waits for all of them, then posts
		/// every non-null result in one JSON payload. An empty list starts no tasks and still posts
		/// a payload with an empty checks array.
		/// </summary>
		private bool uploadChecksToAmazon( AcceptorAccountData acceptorAccountData, List<InputCheckData> inputCheckDataList )
			{
			// uploading images and tids to Amazon

			List<Task> tasks = new List<Task>();

			// A concurrent queue is needed because the tasks enqueue at the same time. Its order
			// is completion order, so the posted checks need not match the input order.
			ConcurrentQueue<AmazonS3.AmazonCheckMetadata> metadataList = new ConcurrentQueue<AmazonS3.AmazonCheckMetadata>();

			Mutex mutex = new Mutex();

			AmazonS3.AmazonCheckMetadataBuilder builder = new AmazonS3.AmazonCheckMetadataBuilder( m_configuration );

			try
				{
				// The try block only covers starting the tasks. If a builder call throws,
				// Task.WaitAll rethrows it wrapped in an AggregateException out of this method.
				inputCheckDataList.ForEach( c =>
					{
						tasks.Add( Task.Factory.StartNew( () =>
							{
								metadataList.Enqueue( builder.buildMetadata( c ) );
							} )
						);
					} );
				}
			catch ( Exception ex )
				{
				ZalleRoAPI.s_logger.Error( "populateArchivesGrid: exception occurred during archive folder processing; " + ex.Message + ", " + ex.StackTrace );

				return false;
				}

			Task.WaitAll( tasks.ToArray() );

			dynamic payload = new JObject();
			payload.terminal = m_configuration.m_hw.TerminalId;
			payload.from = "";

			JArray arrayOfChecks = new JArray();

			// All tasks have finished, so the queue no longer changes and TryDequeue returning
			// false means every result has been taken.
			while ( true )
				{
				AmazonS3.AmazonCheckMetadata checkData;
				bool result = metadataList.TryDequeue( out checkData );
				if ( !result )
					{
					break;
					}

				// A null result from buildMetadata is left out of the payload, so that cheque is
				// not reported.
				if ( checkData != null )
					{
					arrayOfChecks.Add( checkData.convertToJson() );
					}
				}

			payload.checks = arrayOfChecks;
			
			return sendPostAboutS3Upload( payload.ToString() );
			}

		/// <summary>
		/// Posts the JSON text and reads and discards the response body. Returns true only when
		/// GetResponse raises no WebException.
		/// </summary>
		private bool sendPostAboutS3Upload( string jsonString )
			{
			ZalleRoAPI.s_logger.Debug( "ChexDeposit sendPostAboutS3Upload start" );

			string uriString = getBaseAmazonUrl() + "/api/v2/workspace/" + m_configuration.m_hw.WorkspaceId + "/in/terminal/" + m_configuration.m_hw.WorkspaceId + "/checks";

			HttpWebRequest request = (HttpWebRequest) HttpWebRequest.Create( uriString );
			request.Method = "POST";
			request.Timeout = 5000;
			addAuthorisationHeader( request );

			var data = System.Text.Encoding.UTF8.GetBytes( jsonString );

			request.ContentType = "application/json; charset=UTF-8";
			request.Accept = "application/json";
			request.ContentLength = data.Length;

			Stream postStream = request.GetRequestStream();
			postStream.Write( data, 0, data.Length );
			postStream.Close();

			try
				{
				HttpWebResponse response = (HttpWebResponse) request.GetResponse();

				using ( StreamReader reader = new StreamReader( response.GetResponseStream() ) )
					{
					reader.ReadToEnd();
					}

				ZalleRoAPI.s_logger.Debug( String.Format( "sendPostAboutS3Upload: succeeded" ) );
				}
			catch ( WebException e )
				{
				e.Log();

				return false;
				}
			
			ZalleRoAPI.s_logger.Debug( "ChexDeposit sendPostAboutS3Upload end" );

			return true;
			}

		/// <summary>
		/// An empty list returns true without a request. Otherwise it posts all cheques in one
		/// multipart form and copies each returned "checkID" onto the input whose bank, branch,
		/// account and check numbers all match.
		/// </summary>
		public bool createTransactionChecks( List<InputCheckData> inputCheckDataList )
			{
			ZalleRoAPI.s_logger.Debug( "createTransactionChecks start" );

			if ( inputCheckDataList.Count == 0 )
				{
				return true;
				}

			//url + "checks"
			string uriString = getBaseUrl() + m_configuration.m_hw.WorkspaceId + "/in/checks";

			// Files are read before the request is sent. If one check's image fails to load, the
			// helper logs the failure and returns no form, and nothing is posted.
			Dictionary<string, object> dataDictionary = addCreateTransactionChecksHeaders( inputCheckDataList );
			// Null means a cheque's fields or files could not be added.
			if ( dataDictionary == null )
				{
				return false;
				}

			try
				{
				using ( WebResponse response = MultipartFormDataPost( uriString, "CI3GS", dataDictionary ) )
					{
					using ( StreamReader reader = new StreamReader( response.GetResponseStream() ) )
						{
						string responseJsonString = reader.ReadToEnd();

						dynamic jsonPayload = JsonConvert.DeserializeObject( responseJsonString );
						// If the response lacks a "checks" array, the loop throws and the general
						// catch returns false.
						foreach ( dynamic check in jsonPayload[ "checks" ] )
							{
							// FirstOrDefault picks the first match, so when two inputs share all
							// four numbers only the first receives the id. Returned cheques with
							// no match are ignored, and inputs absent from the response keep their
							// previous CheckId.
							InputCheckData correspondingInputCheckData =
												inputCheckDataList.Where( c =>
																		c.BankNumber == (Int64) check[ "bank" ]
																		&& c.BranchNumber == (Int64) check[ "branch" ]
																		&& c.AccountNumber == (Int64) check[ "account" ]
																		&& c.CheckNumber == (Int64) check[ "checkNumber" ]
																).FirstOrDefault();
							if ( correspondingInputCheckData != null )
								{
								correspondingInputCheckData.CheckId = check[ "checkID" ];
								}
							}
						}
					}
				}
			catch ( WebException e )
				{
				e.Log();

				return false;
				}
			catch ( Exception ex )
				{
				ZalleRoAPI.s_logger.Error( "createTransactionChecks: exception occurred: " + ex.Message + ", stack: " + ex.StackTrace );

				return false;
				}

			ZalleRoAPI.s_logger.Debug( "createTransactionChecks end" );

			return true;
			}

		/// <summary>
		/// Posts one deposit that names the cheque by inputCheckData.CheckId, so that id has to be
		/// filled first, as createTransactionChecks or getCheckByMicr do. The JSON shape is
		/// {checks:[{id, checkDate, dateToDeposit, amount}], account, branch, bank, dateToDeposit}.
		/// </summary>
		private bool depositCheck( AcceptorAccountData acceptorAccountData, InputCheckData inputCheckData )
			{
			ZalleRoAPI.s_logger.Debug( "ChexDeposit depositCheck start" );

			//url + "check/deposit"
			string uriString = getBaseUrl() + m_configuration.m_hw.WorkspaceId + "/in/check/deposit";

			HttpWebRequest request = (HttpWebRequest) HttpWebRequest.Create( uriString );
			request.Method = "POST";
			request.Timeout = 5000;
			addAuthorisationHeader( request );

			dynamic payload = new JObject();
			dynamic payloadCheck = new JObject();
			payloadCheck.id = inputCheckData.CheckId;
			payloadCheck.checkDate = inputCheckData.Date.ToString( "dd-MM-yyyy", CultureInfo.InvariantCulture );
			// The cheque's own dateToDeposit is its cheque date, while the top-level dateToDeposit
			// below is today's date.
			payloadCheck.dateToDeposit = inputCheckData.Date.ToString( "dd-MM-yyyy", CultureInfo.InvariantCulture );
			payloadCheck.amount = inputCheckData.Amount;
			payload.checks = new JArray( payloadCheck );
			payload.account = acceptorAccountData.AccountNumber;
			// The branch is zero-padded to three digits, so branch 7 is sent as "007".
			payload.branch = acceptorAccountData.BranchNumber.ToString( "000" );
			payload.bank = acceptorAccountData.BankNumber;
			payload.dateToDeposit = DateTime.Now.ToString( "dd-MM-yyyy" );

			byte[] data = System.Text.Encoding.UTF8.GetBytes( payload.ToString() );
			
			request.ContentType = "application/json; charset=UTF-8";
			request.Accept = "application/json";
			request.ContentLength = data.Length;

			Stream postStream = request.GetRequestStream();
			postStream.Write( data, 0, data.Length );
			postStream.Close();

			try
				{
				HttpWebResponse response = (HttpWebResponse) request.GetResponse();

				using ( StreamReader reader = new StreamReader( response.GetResponseStream() ) )
					{
					reader.ReadToEnd();
					}

				ZalleRoAPI.s_logger.Debug( "depositCheck: succeeded to deposit check with id " + inputCheckData.CheckId );
				}
			catch ( WebException e )
				{
				e.Log();

				return false;
				}

			ZalleRoAPI.s_logger.Debug( "ChexDeposit depositCheck end" );

			return true;
			}

		/// <summary>
		/// Normalises MobileUrl to end in one slash and appends the API path. For example,
		/// "host/app" becomes "host/app/api/v2/workspace/", to which callers append the workspace
		/// id. Returns null when NonEmpty reports the URL as empty.
		/// </summary>
		private string getBaseUrl()
			{
			string mainUrl = m_configuration.m_hw.MobileUrl;

			if ( !mainUrl.NonEmpty() )
				{
				ZalleRoAPI.s_logger.Debug( "getBaseUrl() mainUrl is empty. Bailing out" );

				return null;
				}

			if ( !mainUrl.EndsWith( "/" ) )
				{
				mainUrl = mainUrl + "/";
				}

			return mainUrl + "api/v2/workspace/";
			}

		}
	}
