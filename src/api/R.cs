/*
 * Client side of the game's server calls. Each public static method builds a JSONObject of request
 * fields and hands it to Phoenix.AddQuery or AddAuthQuery, together with a parser and the caller's
 * success and error callbacks. The static Parser_ delegates turn the reply JSON into the value the
 * success callback receives: one of the nested response types, the raw node, or the reply's
 * "result" flag. Registration and Auth first run AttachRequestParams to add push subscription
 * fields. The nested structs and classes read reply fields by name, using SimpleJSON's As
 * conversions for numbers and flags.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using utils.SimpleJSON;
using utils.lang;
using SimpleJSON = utils.SimpleJSON;

namespace api {
    public class R {
        /// <summary>
        /// Parsers live in static fields and are passed to Phoenix with each request; each receives
        /// the reply node and builds the value given to the success handler.
        /// </summary>
        static System.Func<SimpleJSON.JSONNode, IndexerResponse> Parser_IndexerResponse =
            (SimpleJSON.JSONNode node) => {
                return new IndexerResponse(node);
            };

        static System.Func<SimpleJSON.JSONNode, IndexerResponse> Parser_IndexerResponseA =
            (SimpleJSON.JSONNode node) => {
                return new IndexerResponse(node);
            };

        static System.Func<SimpleJSON.JSONNode, RegistrationResponse> Parser_RegistrationResponse =
            (SimpleJSON.JSONNode node) => {
                return new RegistrationResponse(node);
            };

        static System.Func<SimpleJSON.JSONNode, RegistrationResponse> Parser_RegistrationResponseA =
            (SimpleJSON.JSONNode node) => {
                return new RegistrationResponse(node);
            };

        /// <summary>
        /// Identity parser used by ChangeName, so its handler gets the reply node exactly as
        /// parsed.
        /// </summary>
        static System.Func<SimpleJSON.JSONNode, SimpleJSON.JSONNode> Parser_JSONNode =
            (SimpleJSON.JSONNode node) => {
                return node;
            };

        static System.Func<SimpleJSON.JSONNode, SimpleJSON.JSONNode> Parser_JSONNodeA =
            (SimpleJSON.JSONNode node) => {
                return node;
            };

        static System.Func<SimpleJSON.JSONNode, GetBillingsResponse> Parser_GetBillingsResponse =
            (SimpleJSON.JSONNode node) => {
                return new GetBillingsResponse(node);
            };

		/// <summary>
		/// Keeps only the reply's "result" flag through AsBool, so a reply of {"result": true}
		/// yields true and every other reply field is dropped.
		/// </summary>
		static System.Func<SimpleJSON.JSONNode, bool> Parser_Bool =
		    (SimpleJSON.JSONNode node) => {
				return node ["result"].AsBool;
		    };

		static System.Func<SimpleJSON.JSONNode, bool> Parser_BoolA =
		    (SimpleJSON.JSONNode node) => {
				return node ["result"].AsBool;
		    };

		static System.Func<SimpleJSON.JSONNode, bool> Parser_BoolB =
		    (SimpleJSON.JSONNode node) => {
				return node ["result"].AsBool;
		    };

		/// <summary>
		/// Passes the reply node through typed as object, so BuyHero callers get the raw JSON and
		/// must cast it back to read its fields.
		/// </summary>
		static System.Func<SimpleJSON.JSONNode, object> Parser_Object =
		    (SimpleJSON.JSONNode node) => {
				return node;
		    };

		/// <summary>
		/// Unlike the other bool parsers, this one converts the whole reply node to bool instead of
		/// reading its "result" field.
		/// </summary>
		static System.Func<SimpleJSON.JSONNode, bool> Parser_BoolC =
		    (SimpleJSON.JSONNode node) => {
				return node;
		    };

		static System.Func<SimpleJSON.JSONNode, bool> Parser_BoolD =
		    (SimpleJSON.JSONNode node) => {
				return node ["result"].AsBool;
		    };

		static System.Func<SimpleJSON.JSONNode, bool> Parser_BoolE =
		    (SimpleJSON.JSONNode node) => {
				return node ["result"].AsBool;
		    };

		static System.Func<SimpleJSON.JSONNode, object> Parser_ObjectA =
		    (SimpleJSON.JSONNode node) => {
				return node;
		    };

		static System.Func<SimpleJSON.JSONNode, object> Parser_ObjectB =
		    (SimpleJSON.JSONNode node) => {
				return node;
		    };

		static System.Func<SimpleJSON.JSONNode, PaymentCompleteResponse> Parser_PaymentCompleteResponse =
		    (SimpleJSON.JSONNode node) => {
				return new PaymentCompleteResponse(node);
		    };

		static System.Func<SimpleJSON.JSONNode, bool> Parser_BoolF =
		    (SimpleJSON.JSONNode node) => {
				return node ["result"].AsBool;
		    };

		static System.Func<SimpleJSON.JSONNode, StartMissionResponse> Parser_StartMissionResponse =
		    (SimpleJSON.JSONNode node) => {
				return new StartMissionResponse(node);
		    };

		static System.Func<SimpleJSON.JSONNode, GetTopResponse> Parser_GetTopResponse =
		    (SimpleJSON.JSONNode node) => {
				return new GetTopResponse(node);
		    };

		static System.Func<SimpleJSON.JSONNode, MissionEndResponse> Parser_MissionEndResponse =
		    (SimpleJSON.JSONNode node) => {
				return new MissionEndResponse(node);
		    };


		public  R() {
		}


		/// <summary>
		/// Sends an empty body through AddQuery with its flag set to true; IndexerResponse then
		/// picks the URLs for the current screen resolution.
		/// </summary>
		public static void Indexer( System.Action<IndexerResponse> handler, System.Action<RpcError> errorHandler) {

			var obj = new JSONObject();
			

			Phoenix.AddQuery<IndexerResponse>(obj, "indexer", true, Parser_IndexerResponseA, handler, errorHandler);
		}

		/// <summary>
		/// Sends an empty body through AddAuthQuery and parses the reply into the same
		/// IndexerResponse shape that Indexer uses.
		/// </summary>
		public static void ClientStat( System.Action<IndexerResponse> handler, System.Action<RpcError> errorHandler) {

			var obj = new JSONObject();
			
			Phoenix.AddAuthQuery<IndexerResponse>(obj, "clientStat", Parser_IndexerResponse, handler, errorHandler);
		}

		/// <summary>
		/// Push subscription fields are added first. The googleToken field is added only when
		/// Unity's social local user is authenticated, using a server auth code from the Play Games
		/// platform; otherwise the request goes out without it.
		/// </summary>
		public static void Registration( System.Action<RegistrationResponse> handler, System.Action<RpcError> errorHandler) {

			var obj = new JSONObject();
			
			AttachRequestParams(obj);

			if ( Social.localUser.authenticated )
			{
				obj["googleToken"] = PlayGamesPlatform.Instance.GetServerAuthCode();
			}

			Phoenix.AddQuery<RegistrationResponse>(obj, "register", true, Parser_RegistrationResponse, handler, errorHandler);
		}

		/// <summary>
		/// The given userId is the only field sent, and the reply is parsed as a
		/// RegistrationResponse, the same shape Registration returns.
		/// </summary>
		public static void Wipe( string userId, System.Action<RegistrationResponse> handler, System.Action<RpcError> errorHandler) {

			var obj = new JSONObject();

			obj.Add( "userId", userId );

			Phoenix.AddQuery<RegistrationResponse>(obj, "wipe", true, Parser_RegistrationResponseA, handler, errorHandler);
		}

		public static void ChangeName(string name, System.Action<JSONNode> handler, System.Action<RpcError> errorHandler) {
			var obj = new JSONObject();

			obj.Add( "name", name );

			Phoenix.AddAuthQuery<JSONNode>(obj, "changeName", Parser_JSONNode, handler, errorHandler);
		}

		/// <summary>
		/// Carries only the push subscription fields from AttachRequestParams, sent through
		/// AddAuthQuery; the handler gets the raw reply node.
		/// </summary>
		public static void Auth( System.Action<JSONNode> handler, System.Action<RpcError> errorHandler) {

			var obj = new JSONObject();
			
			AttachRequestParams(obj);

			Phoenix.AddAuthQuery<JSONNode>(obj, "auth", Parser_JSONNodeA, handler, errorHandler);
		}

		public static void GetBillings( System.Action<GetBillingsResponse> handler, System.Action<RpcError> errorHandler) {

			var obj = new JSONObject();

			Phoenix.AddAuthQuery<GetBillingsResponse>(obj, "getBillings", Parser_GetBillingsResponse, handler, errorHandler);
		}

		/// <summary>
		/// Sends the heroId, and the handler receives only the reply's "result" flag; UpgradeTier
		/// below sends the same body to a different call.
		/// </summary>
		public static void UpgradeHeroLevel(int heroId, System.Action<bool> handler, System.Action<RpcError> errorHandler) {
		    var obj = new JSONObject();

		    obj.Add("heroId", heroId);

		    Phoenix.AddAuthQuery<bool>(obj, "heroUpgrade", Parser_Bool, handler, errorHandler);
		}

		public static void UpgradeTier(int heroId, System.Action<bool> handler, System.Action<RpcError> errorHandler) {
		    var obj = new JSONObject();

		    obj.Add("heroId", heroId);

		    Phoenix.AddAuthQuery<bool>(obj, "heroTierUpgrade", Parser_BoolA, handler, errorHandler);
		}

		/// <summary>
		/// The quest id is sent under the key "typeId", not "questId".
		/// </summary>
		public static void QuestComplete(int questId, System.Action<bool> handler, System.Action<RpcError> errorHandler) {
		    var obj = new JSONObject();

		    obj.Add("typeId", questId);

		    Phoenix.AddAuthQuery<bool>(obj, "questComplete", Parser_BoolB, handler, errorHandler);
		}

		public static void BuyHero(int heroId, System.Action<object> handler, System.Action<RpcError> errorHandler) {
		    var obj = new JSONObject();

		    obj.Add("heroId", heroId);

		    Phoenix.AddAuthQuery<object>(obj, "heroBuy", Parser_Object, handler, errorHandler);
		}

		public static void AttachFacebookAccount(string accessToken, System.Action<bool> handler, System.Action<RpcError> errorHandler) {
		    var obj = new JSONObject();

		    obj.Add("accessToken", accessToken);

		    Phoenix.AddAuthQuery<bool>(obj, "attachFacebook", Parser_BoolC, handler, errorHandler);
		}

		public static void HeroSkillUpgrade(int skillId, System.Action<bool> handler, System.Action<RpcError> errorHandler) {
		    var obj = new JSONObject();

		    obj.Add("skillId", skillId);

		    Phoenix.AddAuthQuery<bool>(obj, "heroSkillUpgrade", Parser_BoolD, handler, errorHandler);
		}

		public static void CollectionUpgrade(int typeId, System.Action<bool> handler, System.Action<RpcError> errorHandler) {
		    var obj = new JSONObject();

		    obj.Add("typeId", typeId);

		    Phoenix.AddAuthQuery<bool>(obj, "collectionUpgrade", Parser_BoolE, handler, errorHandler);
		}

        /// <summary>
        /// Sends the item's typeId to the "shopBuy" call; the reply reaches the handler untyped, as
        /// object.
        /// </summary>
        public static void BuyInLawka(int typeId, System.Action<object> handler, System.Action<RpcError> errorHandler) {
            var obj = new JSONObject();

            obj.Add( "typeId", typeId );

            Phoenix.AddAuthQuery<object>(obj, "shopBuy", Parser_ObjectA, handler, errorHandler);
        }

        /// <summary>
        /// Sends the requested amount to the "foodBuy" call; the reply reaches the handler untyped,
        /// as object.
        /// </summary>
        public static void BuyFood(int amount, System.Action<object> handler, System.Action<RpcError> errorHandler) {
            var obj = new JSONObject();

            obj.Add( "amount", amount );

            Phoenix.AddAuthQuery<object>(obj, "foodBuy", Parser_ObjectB, handler, errorHandler);
        }


        /// <summary>
        /// Forwards the store product's transaction id and receipt, plus a nested "metaData" object
        /// copied from the product metadata. Unity IAP holds localizedPrice as a decimal, so it is
        /// cast to double to become a JSON number; a price of 0.99 travels as a double.
        /// </summary>
        public static void ProcessPayment(UnityEngine.Purchasing.Product product, System.Action<PaymentCompleteResponse> handler, System.Action<RpcError> errorHandler) {
			var transactionId = product.transactionID;
		    var receipt = product.receipt;

			var metadataObj = new JSONObject();

		    metadataObj.Add("isoCurrencyCode", product.metadata.isoCurrencyCode);
		    metadataObj.Add("localizedDescription", product.metadata.localizedDescription);
		    metadataObj.Add("localizedPriceString", product.metadata.localizedPriceString);
		    metadataObj.Add("localizedTitle", product.metadata.localizedTitle);
		    metadataObj.Add("localizedPrice", (double) product.metadata.localizedPrice);

			var obj = new JSONObject();

			obj.Add("transactionId", transactionId);
		    obj.Add("receipt", receipt);
		    obj.Add("metaData", metadataObj);

			Phoenix.AddAuthQuery<PaymentCompleteResponse>(obj, "processPayment", Parser_PaymentCompleteResponse, handler, errorHandler);
		}

		/// <summary>
		/// Empty authenticated call whose handler receives the reply's "result" flag.
		/// </summary>
		public static void TestCall(System.Action<bool> handler, System.Action<RpcError> errorHandler) {
			var obj = new JSONObject();

			Phoenix.AddAuthQuery<bool>(obj, "test", Parser_BoolF, handler, errorHandler);
		}

		/// <summary>
		/// Builds {"heroes": [...], "missionId": n}, where the heroes array holds each id from the
		/// locally stored team as a JSON number, in stored order. For example, a team of 3 and 7
		/// with mission 12 gives {"heroes":[3,7],"missionId":12}. The body is sent through AddQuery
		/// with its flag set to false.
		/// </summary>
		public static void StartMission(int missionId, System.Action<StartMissionResponse> successHandler, System.Action<RpcError> errorHandler) {
			var heroes = new JSONArray();

			var objetc = new JSONObject();

			objetc.Add("heroes", heroes);
		    objetc.Add("missionId", missionId);

		    foreach (var heroId in system.storage.LocalStorage.Team.Get())
		    {
		        heroes.Add(new JSONNumber(heroId));
		    }

		    Phoenix.AddQuery<StartMissionResponse>(objetc, "missionStart", false, Parser_StartMissionResponse, successHandler, errorHandler);
		}

		/// <summary>
		/// Sends the top name, the type and the previous flag as a JSON boolean, then parses the
		/// reply into GetTopResponse.
		/// </summary>
		public static void GetTop(string topName, string type, bool previous, System.Action<GetTopResponse> successHandler, System.Action<RpcError> errorHandler) {
			var objetc = new JSONObject();

			objetc.Add("top", topName);
		    objetc.Add("type", type);
		    objetc.Add("previous", previous);

			Phoenix.AddQuery<GetTopResponse>(objetc, "getTop", false, Parser_GetTopResponse, successHandler, errorHandler);
		}


		/// <summary>
		/// Sends the attempt id and the moves as a JSON array of strings in list order. A null
		/// moves list throws in the foreach before any request is queued.
		/// </summary>
		public static void EndMission(int attemptId, List<string> moves, System.Action<MissionEndResponse> successHandler, System.Action<RpcError> errorHandler) {
			var movesObj = new JSONArray();

			var objetc = new JSONObject();

			objetc.Add("moves", movesObj);
		    objetc.Add("attemptId", attemptId);

		    foreach (var move in moves) {
				movesObj.Add(move);
			}

		    Phoenix.AddQuery<MissionEndResponse>(objetc, "missionEnd", false, Parser_MissionEndResponse, successHandler, errorHandler);
		}

		/// <summary>
		/// Adds the OneSignal user id and push token only when the device is subscribed. Any
		/// exception from the push SDK is logged and swallowed, so Registration and Auth still send
		/// their request, just without these fields.
		/// </summary>
		private static void AttachRequestParams(JSONObject obj) {
			try {
				var state = OneSignal.GetPermissionSubscriptionState();

				if (state.subscriptionStatus.subscribed) {
					obj["oneSignalId"] = state.subscriptionStatus.userId;
					obj["pushToken"] = state.subscriptionStatus.pushToken;
				}
			} catch (Exception e) {
				Debug.Log("Error: AttachRequestParams / " + e.Message);
			}
		}

		/// <summary>
		/// Builds one Triplet of (place, name, amount) per element of "top", in reply order. For
		/// example, {"top":[{"place":1,"name":"A","amount":500}],"myPlace":7} gives one row (1,
		/// "A", 500) and MyPlace 7.
		/// </summary>
		public struct GetTopResponse
		{
		    public readonly int MyPlace;

		    public readonly List<Triplet<int, string, int>> TopRows;

		    public GetTopResponse(SimpleJSON.JSONNode response)
		    {
		        TopRows = new List<Triplet<int, string, int>>();

		        var top = response["top"].AsArray;

		        foreach (JSONNode item in top)
		        {
		            TopRows.Add(
		                new Triplet<int, string, int>(
		                    item["place"].AsInt,
		                    item["name"].Value,
		                    item["amount"].AsInt
		                )
		            );
		        }

		        MyPlace = response["myPlace"].AsInt;
		    }
		}

		/// <summary>
		/// Keeps the whole reply as Config, next to the attemptId read from it, so mission setup
		/// can read further fields from the same node.
		/// </summary>
		public struct StartMissionResponse
		{
		    public readonly int AttemptId;

		    public readonly SimpleJSON.JSONNode Config;

		    public StartMissionResponse(SimpleJSON.JSONNode response)
		    {
		        AttemptId = response["attemptId"].AsInt;
		        Config = response;
		    }
		}

		/// <summary>
		/// Logs the raw reply, then reads the victory flag, the reward list as (typeId, amount)
		/// pairs, and the objectives; both lists keep reply order.
		/// </summary>
		public struct MissionEndResponse
		{
		    public bool Victory;

		    public readonly List<Pair<int, int>> Reward;
		    public readonly List<Objective> Objectives;

		    public MissionEndResponse(SimpleJSON.JSONNode response)
		    {
		        Debug.Log(response.ToString());

				Victory = response["victory"].AsBool;

		        var reward = response["reward"].AsArray;

		        Reward = new List<Pair<int, int>>();

		        foreach (JSONNode item in reward)
		        {
		            Reward.Add(new Pair<int, int>(item["typeId"].AsInt, item["amount"].AsInt));
		        }

		        var objectives = response["objectives"].AsArray;

		        Objectives = new List<Objective>();

		        foreach (JSONNode objective in objectives)
		        {
		            Objectives.Add(new Objective(objective));
		        }
		    }
		}

		/// <summary>
		/// Both URLs come from the reply's indexerByResolution map. The key is the current UI
		/// resolution's name, lower-cased, under which "index" and "relative" hold the two strings.
		/// </summary>
		public struct IndexerResponse {
			
			public readonly string IndexerUrl;
		    public readonly string RelativeUrl;

			public IndexerResponse( SimpleJSON.JSONNode response ) {

				var res = ui.resolution.Ui.Resolution.CurrentResolution().ToString().ToLower();

				IndexerUrl = response["indexerByResolution"][res]["index"].Value; 
		        RelativeUrl = response["indexerByResolution"][res]["relative"].Value; 
			}	
		}

		/// <summary>
		/// Holds the userId and token strings, read with Value.
		/// </summary>
		public struct RegistrationResponse {
			
			public readonly string UserId;
			public readonly string Token;

			public RegistrationResponse( SimpleJSON.JSONNode response ) {

				UserId = response["userId"].Value; 
				Token = response["token"].Value; 
			}

		}

		/// <summary>
		/// Result and Error come straight from the reply. Rewards starts empty and is filled, one
		/// RewardItem per element of reward.items, only when the "reward" node compares unequal to
		/// null.
		/// </summary>
		public struct PaymentCompleteResponse {

			public readonly bool Result;
		    public readonly string Error;

		    public readonly List<RewardItem> Rewards;

			public PaymentCompleteResponse( SimpleJSON.JSONNode response ) {

				Result = response["result"].AsBool;
			    Error = (string) response["error"];

                Rewards = new List<RewardItem>();

			    var reward = response["reward"];

			    if (reward != null) {
			        var items = reward["items"].AsArray;

			        foreach (JSONNode item in items) {
			            Rewards.Add(new RewardItem(item));
			        }
			    }
			}
		}

		/// <summary>
		/// Holds one ServerBilling per element of the reply's "billings" array, in reply order.
		/// </summary>
		public struct GetBillingsResponse {

			public readonly List<ServerBilling> ServerBillings;

			public GetBillingsResponse( SimpleJSON.JSONNode response ) {

				ServerBillings = new List<ServerBilling>();

				var jsonArr = response["billings"].AsArray;

				foreach ( SimpleJSON.JSONNode node in jsonArr )
				{
			    	ServerBillings.Add( new ServerBilling(node) );
				}
			}
		}

		/// <summary>
		/// Holds one billing entry read field by field from its JSON node: ids and keys as strings,
		/// amounts and bonus as ints, price and multiplier as doubles.
		/// </summary>
		public class ServerBilling {

			public readonly int Id;
			public readonly string StoreId;
			public readonly int RewardAmount;
			public readonly int MultipliedAmount;
			public readonly string AssetKey;
			public readonly string Marker;
			public readonly int Bonus;
			public readonly double Price;
			public readonly bool Show;
			public readonly double Multiply;

			public ServerBilling( SimpleJSON.JSONNode node ) {

				Id = node["id"].AsInt;
				StoreId = (string) node["storeId"];
				RewardAmount = node["rewardAmount"].AsInt;
				MultipliedAmount = node["multipliedAmount"].AsInt;
				AssetKey = (string) node["assetKey"];
				Marker = (string) node["marker"];
				Multiply = node["multiply"].AsDouble;
				Price = node["price"].AsDouble;
				Bonus = node["bonus"].AsInt;
				Show = node["show"].AsBool;
			}

			/// <summary>
			/// Parsed on every read and case-insensitively, so a marker written in any letter case
			/// maps to the same member. Enum.Parse throws when Marker is null or names no member.
			/// </summary>
			public library.root.billingItem.BillingItemMarker EnumMarker {
				get {
					return (library.root.billingItem.BillingItemMarker) Enum.Parse( typeof( library.root.billingItem.BillingItemMarker ), Marker, true );
				}
			}

			/// <summary>
			/// True only for a multiplier strictly above 1: 1.5 gives true, while 1.0 or 0 gives
			/// false.
			/// </summary>
			public bool Multiplied {
				get {
					return Multiply > 1;
				}
			}
		}

		/// <summary>
		/// One mission objective: its asset key, its progress and target count as integers, and
		/// whether it is the main objective.
		/// </summary>
		public struct Objective
		{
		    public string AssetKey;
		    public int Progress;
		    public int Count;
		    public bool IsMain;

		    public Objective(SimpleJSON.JSONNode node)
		    {
		        AssetKey = node["assetKey"].Value;
		        Progress = node["progress"].AsInt;
		        Count = node["count"].AsInt;
		        IsMain = node["isMain"].AsBool;
		    }
		}

        /// <summary>
        /// One reward entry: the item typeId and its amount, both read with AsInt.
        /// </summary>
        public struct RewardItem
		{
		    public int TypeId;
		    public int Amount;

		    public RewardItem(SimpleJSON.JSONNode node)
		    {
		        TypeId = node["typeId"].AsInt;
		        Amount = node["amount"].AsInt;
		    }
		}
	}
}
