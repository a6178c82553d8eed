/*
 * Plays coin and star reward animations that arc UI objects from a start point to an end point
 * with DOTween, and credits gold or experience to BESetting as each object lands. A Play method
 * stores the targets, amount and callbacks in fields, then starts a coroutine that launches one
 * tween sequence per pooled object at a fixed interval. Each landing plays a sound and adds an
 * equal integer share. The last object's landing writes the exact final total and saves it. Star
 * landings refresh the experience bar through ExperienceManager, so InitExperience must run before
 * any star trail finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

namespace BE
{
	public class BEAnimatedTrail : MonoBehaviour 
	{
		/// <summary>
		/// Set in Awake, so it points at the most recently awoken component.
		/// </summary>
		public static BEAnimatedTrail instance;

		public List<RectTransform> coinsList = new List<RectTransform>();
		public float _coinsTrailAnimDuration;
		public float _coinsWaitTimeBetweenEachCoin;
		public RectTransform _coinsStartPoint;
		public RectTransform _coinsEndPoint;
		public RectTransform _coinsDefaultEnd;
		private GameObject _targetPos;
		/// <summary>
		/// Total value to credit for the current coin trail; the per-coin share is this divided by
		/// the number of animated coins.
		/// </summary>
		private int _totalCoins;
		/// <summary>
		/// Gold target captured at launch so the final credit is computed from it, not from the
		/// per-coin increments.
		/// </summary>
		private int _previousGold;
		private Action _onCompleteAction;
		private Action _onLastCoinStartAction;

		public List<Image> starsList = new List<Image>();
		public float _starsTrailAnimDuration;
		public float _starsWaitTimeBetweenEachStar;
		public RectTransform _starsStartPoint;
		public RectTransform _starsEndPoint;
		public RectTransform _starsDefaultEnd;
		private int _totalXP;
		private long _previousXP;

		/// <summary>
		/// Coins animated by the current trail: the user list if one was passed, otherwise
		/// coinsList.
		/// </summary>
		private List<RectTransform> _coinsList;
		/// <summary>
		/// True means the coins are pooled defaults, which are moved to the start point and faded
		/// in and out; user coins jump from wherever they sit, with no fade.
		/// </summary>
		private bool isUsingDefaultCoins = true;

		public GameObject ExperienceBar;
		private BEExperienceManager ExperienceManager;

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(instance);
		}

		public void InitExperience()
		{
			// ExperienceManager is assigned only here, and star callbacks dereference it.
			ExperienceManager = ExperienceBar.GetComponent<BEExperienceManager>();
			ExperienceManager.UpdateExperienceBar(BESetting.Experience);
		}
			
		/// <summary>
		/// Plays the coins trail animation.
		/// </summary>
		/// <param name="amountOfCoins">Amount of coins.</param>
		/// <param name="start">Start Point gameobject.</param>
		/// <param name="end">End Point gameobject.</param>
		/// <param name="onComplete">On Complete Function Action to call back when anim complete.</param>
		/// <param name="onLastCoinStart">On Last Coin Start Function Action to call back when the last coin start the tween.</param>
		/// <param name="userCoinsList">User Coins List if you dont want to use the default coins. 
		/// Warning: If using this, number of Coins List' coins should >= amountOfCoins to prevent divide zero error.</param>
		public void PlayCoinsTrailAnim(int amountOfCoins, GameObject start, GameObject end = null, Action onComplete = null, Action onLastCoinStart = null, List<RectTransform> userCoinsList = null)
		{
			_coinsStartPoint = start.GetComponent<RectTransform>();
			_coinsEndPoint = (end == null ? _coinsDefaultEnd : end.GetComponent<RectTransform>());
			_onCompleteAction = onComplete;
			_onLastCoinStartAction = onLastCoinStart;

			_totalCoins = amountOfCoins;
			_previousGold = BESetting.Gold.Target ();

			// Every coin in the chosen list is animated whatever amountOfCoins is; the amount only
			// sets how much value each landing adds.
			_coinsList = userCoinsList == null ? coinsList : userCoinsList;

			isUsingDefaultCoins = userCoinsList == null ? true : false;

			// Started by name, with the wait between coins as its only argument.
			StartCoroutine ("DoCoinsTrailAnim", _coinsWaitTimeBetweenEachCoin);
		}

		/// <summary>
		/// Plays the stars trail animation.
		/// </summary>
		/// <param name="totalXP">Amount of experience.</param>
		/// <param name="start">Start Point gameobject.</param>
		/// <param name="end">End Point gameobject.</param>
		public void PlayStarsTrailAnim(int totalXP, GameObject start, GameObject end = null)
		{
			_starsStartPoint = start.GetComponent<RectTransform>();
			_starsEndPoint = (end == null ? ExperienceBar.GetComponent<RectTransform>() : end.GetComponent<RectTransform>());

			_totalXP = totalXP;
			// Captured so the final star landing can write an exact total.
			_previousXP = BESetting.Experience;

			StartCoroutine ("DoStarsTrailAnim", _starsWaitTimeBetweenEachStar);
		}

		/// <summary>
		/// Coinses the scale down invoke.
		/// </summary>
		void CoinsScaleDownInvoker()
		{
			StartCoroutine ("CoinsScaleDown", _coinsWaitTimeBetweenEachCoin);
		}

		/// <summary>
		/// Coinses the fade out invoke.
		/// </summary>
		void CoinsFadeOutInvoker()
		{
			StartCoroutine ("CoinsFadeOut", _coinsWaitTimeBetweenEachCoin);
		}

		/// <summary>
		/// Does the coin trail anim.
		/// </summary>
		/// <returns>The coin trail anim.</returns>
		/// <param name="waitTime">Wait time.</param>
		IEnumerator DoCoinsTrailAnim(float waitTime)
		{
			float jumpForce = 3;

			// An empty list launches nothing, so neither the last-coin nor the completion callback
			// ever fires.
			for (int i = 0; i < _coinsList.Count; i++) 
			{ 
				// The wait comes before each launch, so even the first coin leaves only after one
				// interval.
				yield return new WaitForSeconds (waitTime);

				_coinsList [i].gameObject.SetActive (true);

				if (isUsingDefaultCoins)
					_coinsList [i].GetComponent<RectTransform> ().position = _coinsStartPoint.position;

				Sequence mySequence = DOTween.Sequence();

				if (isUsingDefaultCoins)
					mySequence.Append (_coinsList[i].GetComponent<SpriteRenderer>().DOFade(1f, 0.15f));

				// Only the last coin carries the callbacks that finish the trail; with 8 coins,
				// coin index 7 fires LastCoinStart when its jump starts and
				// CompletedCoinsTrailAnim when it lands.
				if (i == _coinsList.Count - 1)
					mySequence.Append (_coinsList [i].DOJump (_coinsEndPoint.position, jumpForce, 4, _coinsTrailAnimDuration).OnPlay(LastCoinStart).OnComplete (CompletedCoinsTrailAnim));
				else
					mySequence.Append (_coinsList [i].DOJump (_coinsEndPoint.position, jumpForce, 4, _coinsTrailAnimDuration).OnComplete (CoinReachedEnd));

				if (isUsingDefaultCoins)
					mySequence.Append (_coinsList[i].GetComponent<SpriteRenderer>().DOFade(0f, 0.15f));

				mySequence.Play ();
			}

			yield return null;
		}

		/// <summary>
		/// Does the stars trail anim.
		/// </summary>
		/// <returns>The stars trail anim.</returns>
		/// <param name="waitTime">Wait time.</param>
		IEnumerator DoStarsTrailAnim(float waitTime)
		{
			float jumpForce = 5;

			for (int i = 0; i < starsList.Count; i++) 
			{ 
				yield return new WaitForSeconds (waitTime);

				starsList [i].gameObject.SetActive (true);

				starsList [i].GetComponent<RectTransform> ().position = _starsStartPoint.position;

				Sequence mySequence = DOTween.Sequence();

				mySequence.Append (starsList[i].DOFade(1f, 0.15f));

				if (i == starsList.Count - 1)
					mySequence.Append (starsList [i].GetComponent<RectTransform>().DOJump (_starsEndPoint.position, jumpForce, 1, _starsTrailAnimDuration).OnComplete (CompletedStarsTrailAnim));
				else
					mySequence.Append (starsList [i].GetComponent<RectTransform>().DOJump (_starsEndPoint.position, jumpForce, 1, _starsTrailAnimDuration).OnComplete (StarReachedEnd));

				mySequence.Append (starsList[i].DOFade(0f, 0.15f));

				mySequence.Play ();
			}

			yield return null;
		}

		// NOT USING NOW
		void FixEndAndStartCoinsTween()
		{
			_coinsEndPoint.transform.SetParent (transform.parent.FindChild ("CoinsDoTweenEndRef").transform);
			_coinsEndPoint.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			_coinsEndPoint.transform.SetParent (transform);

			if (_targetPos != null)
			{
				Destroy (_targetPos);
			}
				
			_targetPos = new GameObject ();
			_targetPos.AddComponent<RectTransform> ();
			_targetPos.transform.SetParent (transform.parent.transform);
			_targetPos.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
			_targetPos.transform.localScale = new Vector3 (1, 1, 1);
			Vector3 position = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			_targetPos.transform.position = new Vector3 (position.x, position.y, 0);

			_coinsStartPoint.GetComponent<RectTransform>().anchoredPosition3D = _targetPos.GetComponent<RectTransform> ().anchoredPosition3D;
		}

		void LastCoinStart()
		{
			if (_onLastCoinStartAction != null)
				_onLastCoinStartAction ();
		}

		void CompletedCoinsTrailAnim()
		{
			CoinReachedEnd ();

			// Integer division drops the remainder in the per-coin shares, so this resets gold to
			// the exact sum; with 100 coins over 8 objects each landing adds 12 (96 in all), and
			// this step settles the total at the captured gold plus 100.
			BESetting.Gold.ChangeTo (_previousGold + _totalCoins);
			BESetting.Save();

			if (_onCompleteAction != null)
				_onCompleteAction ();
		}

		void CoinReachedEnd()
		{
			BEAudioManager.PlayCoin ();

			// Integer share per coin, zero when the amount is smaller than the coin count.
			BESetting.ChangeGoldDeltaSaveUpdate (_totalCoins / _coinsList.Count);
		}

		void CompletedStarsTrailAnim()
		{
			StarReachedEnd ();

			// Overwrites the per-star increments with the exact sum, absorbing any remainder lost
			// in the integer division.
			BESetting.Experience = _previousXP + _totalXP;
			BESetting.Save();

			ExperienceManager.UpdateExperienceBar (BESetting.Experience);
		}

		void StarReachedEnd()
		{
			BEAudioManager.PlayStar ();
		
			// Adds the integer share for one star; with 50 XP over 3 stars each landing adds 16.
			long newXP = BESetting.Experience + _totalXP / starsList.Count;

			BESetting.Experience = newXP;
			BESetting.Save();

			ExperienceManager.UpdateExperienceBar(newXP);
		}
	}
}
