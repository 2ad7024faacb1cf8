using System.Net;

namespace ZalleRo.Http
	{
	/// <summary>
	/// Builds the requests to the Chex web service (MobileUrl of the configuration), each carrying
	/// the api-key header. ChexDeposit and the S3 uploader derive from it.
	/// </summary>
	public class HttpFactory
		{
		protected Configuration m_configuration;

		public HttpFactory( Configuration configuration )
			{
			m_configuration = configuration;
			}

		protected HttpWebRequest createRequest(string URL, string method)
			{
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			HttpWebRequest request = (HttpWebRequest) HttpWebRequest.Create( URL );

			request.Method = method;
			request.Timeout = 5000;
			addAuthorisationHeader( request );	
			
			return request;
			}

		protected void addAuthorisationHeader( HttpWebRequest httpWebRequest )
			{
			httpWebRequest.Headers[ "api-key" ] = m_configuration.m_hw.ApiKey;
			}

		protected string getBaseAmazonUrl()
			{
			string mainUrl = m_configuration.m_hw.MobileUrl;

			if ( !mainUrl.NonEmpty() )
				{
				ZalleRoAPI.s_logger.Debug( "getBaseAmazonUrl() mainUrl is empty. Bailing out" );

				return null;
				}

			if ( !mainUrl.EndsWith( "/" ) )
				{
				mainUrl = mainUrl + "/";
				}

			return mainUrl + "/workspace/";
			}
		}
	}
