/*
 * Holds app-wide ad settings: scale factors from the game's design size to the real screen, and
 * values fetched from a remote settings text. LoadSetting starts a coroutine that downloads the
 * text for this app's package and parses fixed line positions into the static fields; isDone reads
 * false while that runs. If the fetch fails, the fields keep their defaults. If parsing throws
 * partway, the fields set before the throw keep their new values and the rest keep their old ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;

namespace Lantevan.BannerAd
{
	public class FTAdGlobalSetting
	{
		public const string BASE_URL = "http://ads.example:8080/ads-server/felad?pname=";
		
		private static int _gameScreenWidth;
		
		private static int _gameScreenHeight;
		
		private static float _rateX;
		
		private static float _rateY;
		
		private static bool _isEnableAD = true;
		
		private static bool _isEnableLocal = true;
		
		private static string _admobID = null;
	
		private static float _offerwallTapjoyPer = 0F;
		
		private static float _offerwallSPonsorPer = 1F;
		
		private static string _customPayload = string.Empty;
		
		private static float _featureAdPer = 0F;
		
		private static float _chartboostPer = 0F;
		
		private static float _applovinPer = 0F;
		
		public static string videoWeight;
		
		/// <summary>
		/// The response is split into lines, each line on semicolons, and the third line on a
		/// colon.
		/// </summary>
		static char[] lineSeparator = new char[]{
		'\n'
		};
		
		static char[] fieldSeparator = new char[] {
			';'
		};
		
		static char[] keyValueSeparator = new char[] {
			':'
		};
    
		/// <summary>
		/// Sets the design size to the current screen, so both rates start at 1 until a caller
		/// assigns other design sizes.
		/// </summary>
		static FTAdGlobalSetting() {
			gameSreenWidth = Screen.width;
			gameScreenHeight = Screen.height;
		}

        public static void LoadSetting()
        {
			try{
				// Needs FTTransportRunner to run the coroutine; an exception while starting it is
				// logged, and the settings keep their values.
				FTTransportRunner.RunCoroutine( RoutineLoadSetting( FTBannerPlatformUtil.packageName ) );
			}
			catch(System.Exception ex)
			{
				Debug.LogException( ex );
			}
        }

        private static IEnumerator RoutineLoadSetting(string packageName)
        {
			// Cleared here and set again only after the request and parsing finish, whether or not
			// they succeeded.
			_isDone = false;
			WWW www = new WWW(BASE_URL + packageName);
			yield return www;
			if(www.error != null )
			{
				Debug.Log( www.error );
			}
			else{
				try{
					// Any missing line or field throws, and the catch below logs it.
					string settings = www.text;
					// Empty lines are dropped, so indexes count only non-empty lines; a blank line
					// in the response shifts every later field up by one.
					string [] lines = settings.Split( lineSeparator,System.StringSplitOptions.RemoveEmptyEntries ); 
					//line1 : Status
					ParseLine1( lines[0]);
					// Takes the text after the first colon of the third line, trimmed, so "key:
					// value" gives "value"; the second line is never read.
					_admobID = lines[2].Split( keyValueSeparator,System.StringSplitOptions.RemoveEmptyEntries )[1].Trim (); 
					//line4 : dist of offerwall
					_offerwallTapjoyPer = float.Parse( lines[3].Split( fieldSeparator,System.StringSplitOptions.RemoveEmptyEntries )[0], CultureInfo.InvariantCulture );
					// The fourth line holds two semicolon-separated numbers parsed with the
					// invariant culture, so "0.3;0.7" gives 0.3 and 0.7 whatever the device
					// locale.
					_offerwallSPonsorPer = float.Parse( lines[3].Split( fieldSeparator,System.StringSplitOptions.RemoveEmptyEntries )[1], CultureInfo.InvariantCulture );
					//line5 : custom_payload
					_customPayload = lines[4].Trim();
					//line6 : dist of feture ad
					_featureAdPer = float.Parse( lines[5].Split( fieldSeparator,System.StringSplitOptions.RemoveEmptyEntries )[0], CultureInfo.InvariantCulture );
					// Second and third numbers of the sixth line; the seventh line is skipped, and
					// the eighth is stored unparsed in videoWeight.
					_chartboostPer = float.Parse( lines[5].Split( fieldSeparator,System.StringSplitOptions.RemoveEmptyEntries )[1], CultureInfo.InvariantCulture );
					_applovinPer = float.Parse( lines[5].Split( fieldSeparator,System.StringSplitOptions.RemoveEmptyEntries )[2], CultureInfo.InvariantCulture );
					//line8 : weight of video
					videoWeight = lines[7];
				}
				catch(System.Exception ex)
				{
					Debug.Log (ex);
				}
			}
			
			_isDone = true;
			
		}
		
		private static void ParseLine1(string line1)
		{
			// The first field switches ads on and the third switches local mode on; each is on
			// only when it trims to exactly "1". So "1;x;0" gives ads on and local off. A missing
			// field leaves the current value, and the second field is not read.
			string[] items = line1.Split( fieldSeparator,System.StringSplitOptions.RemoveEmptyEntries );
			if( items.Length > 0 ) {
				_isEnableAD = items[0].Trim () == "1";
			}
			if( items.Length > 2) {
				_isEnableLocal = items[2].Trim () == "1";

			}
		}

		public static string admobID
		{
			get
			{
				return _admobID;
			}
		}
		
		public static float tapjoyPer
		{
			get
			{
				return _offerwallTapjoyPer;
			}
		}
		
		public static float sponsorPer
		{
			get
			{
				return _offerwallSPonsorPer;
			}
		}

		public static float featureAdPer {
			get {
				return _featureAdPer;
			}
		}
		
		public static float chartboostPer {
			get {
				return _chartboostPer;
			}
		}
		
		public static float applovinPer {
			get {
				return _applovinPer;
			}
		}

		public static string customPayload {
			get {
				return _customPayload;
			}
		}

		/// <summary>
		/// Setting the design width also recomputes rateX as design width divided by real width,
		/// e.g. 720 on a 1440-wide screen gives 0.5.
		/// </summary>
		public static int gameSreenWidth {
			get {
				return _gameScreenWidth;
			}
			set {
				_gameScreenWidth = value;
				_rateX = value / ((float)Screen.width);
			}
		}
		
		/// <summary>
		/// Compares the design sizes, not the real screen; a square size counts as landscape.
		/// </summary>
		public static bool isPortrait {
			get {
				return gameSreenWidth < gameScreenHeight;
			}
		}
		
		public static int gameScreenHeight {
			get {
				return _gameScreenHeight;
			}
			set {
				_gameScreenHeight = value;
				// Same rule for height: rateY is the design height divided by the real screen
				// height.
				_rateY = value / ((float)Screen.height);
			}
		}

		public static float rateX {
			get
			{
				return _rateX;
			}
		}
		
		public static float rateY {
			get
			{
				return _rateY;
			}
		}

		
		/// <summary>
		/// Starts true, so isDone reads as finished before any LoadSetting call.
		/// </summary>
		private static bool _isDone = true;
		public static bool isDone {
			get {
				return _isDone;
			}
		}
  
	}
}
