/*
 * Wraps the Facebook Unity SDK for the game: starting and activating it, logging in with read
 * permissions, passing the access token to BEServerManager, caching the player's profile picture
 * onto a tagged UI Image, and posting a feed share. Almost everything is static. Callers hand
 * success and failure callbacks to FBConnect or FBShare, which park them in static fields until
 * the SDK's asynchronous callback fires, so only the latest pending login and the latest pending
 * share are tracked. A successful login leads to the token upload and a picture fetch, and a share
 * attempted while logged out first runs a login and then retries itself. The component's pause
 * hook reactivates the SDK when the app returns to the foreground.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
    public sealed class BESocial : MonoBehaviour {

        #region Delegates
        public delegate void onFBConnectSuccess();
        /// <summary>
        /// Set by FBConnect and cleared by FBAuthCallback after either outcome, so each callback
        /// fires at most once per login attempt.
        /// </summary>
        private static onFBConnectSuccess onFBConnectSuccessDelegate = null;
        
        public delegate void onFBConnectFailed();
        private static onFBConnectFailed onFBConnectFailedDelegate;

        public delegate void onFBPostSuccess();
        /// <summary>
        /// Set by each FBShare call and left in place after FBShareCallback runs. The next FBShare
        /// replaces them.
        /// </summary>
        private static onFBPostSuccess onFBPostSuccessDelegate;

        public delegate void onFBPostFailed();
        private static onFBPostFailed onFBPostFailedDelegate;
        #endregion Delegates

        #region Variables For Image Pulling
        /// <summary>
        /// Once this is true, UpdateCachedProfilePicture no longer asks Facebook for the picture.
        /// </summary>
        private static bool isProfilePictureLoaded;
        /// <summary>
        /// Static and never saved, so automatic login prompts appear at most once per process run.
        /// </summary>
        private static bool hasIndependentlyShownDialog;
        private static Sprite cachedProfileImage;
        private static Image FBProfilePicture;
        #endregion Variables For Image Pulling

        #region Init
        public static void Init () {
            InitFacebook();
        }

        #region FB Init
        private static void InitFacebook () {
            if (!FB.IsInitialized) 
            {
                // FB.Init returns at once, and the rest of the setup happens in FBInitCallback.
                FB.Init(FBInitCallback);
            }
            else 
            {
                FB.ActivateApp();
            }
        }

        private static void FBInitCallback () {
            if (FB.IsInitialized) {
                FB.ActivateApp();

                if (isConnected()) {
                    // A player still logged in from an earlier session gets a token refresh.
                    // Whatever the refresh result, the current token is then sent to the server.
                    FB.Mobile.RefreshCurrentAccessToken(delegate(IAccessTokenRefreshResult result) {
                        BEServerManager.Instance.SendFBAccessTokenToFBCB(AccessToken.CurrentAccessToken.TokenString);
                    });

                    UpdateCachedProfilePicture ();
                }
            }
            else {
                Debug.Log("Failed to Initialize the Facebook SDK");
            }
        }
        #endregion FB Init
        #endregion Init

        #region User Authentication / Login
        public static void PopUpFBConnect (bool isAutomatic = false) {
            if (isConnected()) {
                return;
            }

            if (isAutomatic) {
                // Only automatic prompts are limited by hasIndependentlyShownDialog. A manual call
                // (isAutomatic false) shows the popup whenever the player is logged out.
                if (hasIndependentlyShownDialog) {
                    return;
                }
                else {
                    hasIndependentlyShownDialog = true;
                }
            }

            BEDisplayManager.instance.DisplayLobbyGenericPopUp(LobbyGenericMsgType.FacebookLogin, DisplayPriority.Low);
        }

        public static bool isEligableToOpenFBConnectDialog () {
            // The same test as isConnected, but without its logging.
            return !FB.IsLoggedIn;
        }

        public static bool isConnected () {
			Debug.Log ("is connected?: "+FB.IsLoggedIn);
			if(FB.IsLoggedIn){
				Debug.Log("perms: " + Facebook.Unity.Utilities.ToCommaSeparateList(AccessToken.CurrentAccessToken.Permissions));
			}
			return FB.IsLoggedIn;
        }

        #region Connect Functions
        public static void FBConnect (onFBConnectSuccess success = null, onFBConnectFailed fail = null) {
            // Makes sure the SDK is started or activated before the login request.
            InitFacebook();

            // Replaces any callbacks left by an earlier attempt that has not finished.
            onFBConnectSuccessDelegate = success;
            onFBConnectFailedDelegate = fail;

            var perms = new List<string>(){"public_profile", "email", "user_friends"};

            FB.LogInWithReadPermissions(perms, FBAuthCallback);
        }

        private static void FBAuthCallback(ILoginResult result) {
            // The outcome is judged by FB.IsLoggedIn, not by fields of result, so cancellations
            // and errors both take the failure path.
            if (FB.IsLoggedIn) {
                // AccessToken class will have session details
                var aToken = AccessToken.CurrentAccessToken;

                // Print current access token's User ID
                Debug.Log(aToken.UserId);

                // Print current access token's granted permissions
                foreach (string perm in aToken.Permissions) {
                    Debug.Log(perm);
                }
                
                // The server gets the fresh token and the picture fetch starts before the caller's
                // success callback runs.
                BEServerManager.Instance.SendFBAccessTokenToFBCB(aToken.TokenString);
                UpdateCachedProfilePicture();

                if (onFBConnectSuccessDelegate != null) {
                    onFBConnectSuccessDelegate();
                }
            } else {
				Debug.Log ("User cancelled login");
                
                if (onFBConnectFailedDelegate != null) {
                    onFBConnectFailedDelegate();
                }
            }

            onFBConnectSuccessDelegate = null;
            onFBConnectFailedDelegate = null;
        }

		private static void FBAuthCallbackPublish(ILoginResult result) {
			// Only logs the token details. It calls no delegates and sends nothing to the server.
			if (FB.IsLoggedIn) {
				// AccessToken class will have session details
				var aToken = AccessToken.CurrentAccessToken;
				
				// Print current access token's User ID
				Debug.Log(aToken.UserId);
				
				// Print current access token's granted permissions
				foreach (string perm in aToken.Permissions) {
					Debug.Log(perm);
				}
			} else {
				Debug.Log ("User cancelled login");
			}
		}

        #endregion Connect Functions
        #endregion User Authentication / Login

        #region Get Picture
        private static void UpdateCachedProfilePicture () {
            // Skipped when logged out or when the picture is already cached, so repeated calls
            // after a success make no request.
            if (FB.IsLoggedIn && !isProfilePictureLoaded) {
                FB.API("/me/picture", HttpMethod.GET, result => {
                    if (result.Texture != null) {
                        // Cuts a 48x48 sprite from the bottom-left corner of the returned texture,
                        // with its pivot at that corner.
                        cachedProfileImage = Sprite.Create(result.Texture, new Rect(0, 0, 48, 48), new Vector2(0, 0));
                        isProfilePictureLoaded = true;

                        // Pushes the new sprite onto the screen. Because the cache is now set,
                        // UpdateLocalFBPicture does not call back here, which ends the
                        // back-and-forth between the two methods.
                        UpdateLocalFBPicture();

                        Debug.Log("Successfully updated cached FB profile picture");
                    }
                    else {
                        Debug.Log("Error updating FB profile picture - result error");
                    }
                });
            }
        }

        public static void UpdateLocalFBPicture () {
            if (cachedProfileImage == null) {
                // With nothing cached, this starts a fetch whose success calls this method again.
                // When the player is logged out the fetch is skipped and the picture stays as it
                // is.
                Debug.Log("No cached profile picture! Trying to grab from FB...");

                UpdateCachedProfilePicture();

                return;
            }

            // Only one object tagged FBProfilePicture is updated, and only if it has an Image
            // component.
            GameObject profilePicture = GameObject.FindGameObjectWithTag("FBProfilePicture");

            if (profilePicture != null) {
                FBProfilePicture = profilePicture.GetComponent<Image>();

                if (FBProfilePicture != null) {
                    FBProfilePicture.sprite = cachedProfileImage;
                }
            }
        }
        #endregion Get Picture

        #region Posting
        public static void FBShare (string name, string description, onFBPostSuccess postSuccess = null, onFBPostFailed postFailed = null) {
            Debug.Log("Trying to share on FB...");

            onFBPostSuccessDelegate = postSuccess;
            onFBPostFailedDelegate = postFailed;

            if (isConnected()) {
                Debug.Log("FB is connected, checking how to share...");

                FBFeedShare(name, description);
            }
            else {
                Debug.Log("FB is not connected, try to login and try again to share...");
                // When logged out, only a success callback is passed. After login, FBShare runs
                // again with the same arguments and finds the player connected. A failed login
                // reports nothing to postFailed.
                FBConnect(delegate {
					FBShare(name, description, postSuccess, postFailed);
				});
            }
        }

        private static void FBHowToShare (string name, string description) {
        }

        private static void FBFeedShare (string name, string description) {
            if (isConnected()) {
                Debug.Log("Sharing using feed share");

                Uri link = new Uri(BESetting.GameBranchIOURL);

                // Posts the configured link with name as its title, the game name as its caption
                // and the given description, using an empty recipient id and an empty media
                // source.
                FB.FeedShare(string.Empty, link, name, BESetting.GameName, description, new Uri(BESetting.GameOnlineImage), string.Empty, FBShareCallback);
            }
        }

        private static void FBShareCallback (IShareResult result) {
            // Cancelled or errored shares count as failures. Every other result counts as a
            // success, with or without a post id.
            if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
            {
                Debug.Log("ShareLink Error: "+result.Error);

                if (onFBPostFailedDelegate != null) {
                    onFBPostFailedDelegate();
                }
            }
            else if (!string.IsNullOrEmpty(result.PostId))
            {
                Debug.Log("ShareLink success!");

                // Print post identifier of the shared content
                Debug.Log(result.PostId);

                if (onFBPostSuccessDelegate != null) {
                    onFBPostSuccessDelegate();
                }
            }
            else
            {
                // Share succeeded without postID
                Debug.Log("ShareLink success!");

                if (onFBPostSuccessDelegate != null) {
                    onFBPostSuccessDelegate();
                }
            }
        }
        #endregion Posting

        void OnApplicationPause(bool pauseStatus)
        {
            // Check the pauseStatus to see if we are in the foreground
            // or background
            if (!pauseStatus)
            {
                if(FB.IsInitialized) {
                    FB.ActivateApp();
                } else {
                    // Handle FB.Init
                    FB.Init(FBInitCallback);
                }
            }
        }
    }
}
