/*
 * Drives the on-screen view of one table seat. Callers toggle the seat's GameObject roots, write
 * nickname, seat number and chip text, feed a countdown, and start DOTween animations for chip
 * counts, win amounts, a win banner and a pass marker. The head and empty-seat buttons play a
 * click sound and forward to the onHeadBtnClick and onNoSeatBtnClick actions, while the
 * robot-cancel button disables itself and calls UIGame42Root. Each running animation is kept in a
 * field so a new call can kill the old one first, and its completion callback clears that field.
 * Many members come in pairs with identical bodies.
 */
using System;
using DG.Tweening;
namespace Valravik {
	using UnityEngine;
	using UnityEngine.UI;
	internal class UIGame42PlayerUI :MonoBehaviour {
		/// <summary>
		/// Every root below is switched only through SetActive, and each use checks it for null, so
		/// any of them may be left unassigned in the Inspector.
		/// </summary>
		[Header("Display Root")]
		[SerializeField]
		private GameObject m_SitdownRoot;
		[SerializeField]
		private GameObject m_NoSitdownRoot;
		[SerializeField]
		private GameObject m_DRoot;
		[SerializeField]
		private GameObject m_PassRoot;
		[SerializeField]
		private GameObject m_WinTipRoot;
		[SerializeField]
		private GameObject m_WillLobbyRoot;
		[SerializeField]
		private GameObject m_WillStandupRoot;
		[Header("My Seat Only Root")]
		[SerializeField]
		private RectTransform m_ChipsRootRtf;
		[Header("Display info")]
		[SerializeField]
		private Text m_NicknameTxt;
		[SerializeField]
		private Text m_ChipsTxt;
		[SerializeField]
		private Text m_ChipsWinTxt;
		[SerializeField]
		private Text m_SeatNumTxt;
		[SerializeField]
		private Image m_HeadImg;
		[Header("Seat Button")]
		[SerializeField]
		private Button m_HeadBtn;
		[SerializeField]
		private Button m_NoSeatBtn;
		[Header("Countdown")]
		[SerializeField]
		private GameObject m_CountdownRootGo;
		[SerializeField]
		private Image m_CountdownImg;
		/// <summary>
		/// Receives whole seconds, rounded up, from SetCountdown and UpdateCountdown.
		/// </summary>
		[SerializeField]
		private UIGame42ImageText m_CountdownTxt;
		[Header("Robot")]
		[SerializeField]
		private GameObject m_RobotRootForWatch;
		[SerializeField]
		private GameObject m_RobotRootForPlayer;
		[SerializeField]
		private Button m_RobortCancelBtn;
		[Header("Wait")]
		[SerializeField]
		private GameObject m_WaitRoot;
		[Header("FlyChips")]
		[SerializeField]
		private Image[] m_FlyChips;
		[Header("Effect")]
		[SerializeField]
		private ParticleSystem m_HeadExplosion;
		/// <summary>
		/// Each of these four fields holds the tween currently running for one widget. A new run
		/// kills the stored tween before replacing it, and ResetAll or ResetView kills all four.
		/// </summary>
		private Tweener _chipsTxtJumpTw;
		private Tweener _passTw;
		private Sequence _chipsWinTxtTwSeq;
		private Sequence _winTipsTwSeq;
		internal Action onHeadBtnClick;
		internal Action onNoSeatBtnClick;
		/// <summary>
		/// Text colour for a win of zero or more, used by ShowChipsWin and SetChipsWin. The alpha
		/// is overwritten there to fade the text in and out.
		/// </summary>
		private Color _winTextWinCol = new Color(1f,0.75686276f,0.3529412f,1f);
		/// <summary>
		/// Grey used for negative amounts.
		/// </summary>
		private Color _winTextLoseCol = new Color(0.72156864f,0.72156864f,0.72156864f,1f);
		internal void DeactivateFlyChips ()
		{
			// The array is not null-checked, so an unassigned array throws here.
			for (int i = 0; i < m_FlyChips.Length; i++) {
				m_FlyChips [i].gameObject.SetActive (false);
				}
		}
		private void HandleNoSeatBtnClick ()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundKey.CLICK));
			if (onNoSeatBtnClick != null) {
				onNoSeatBtnClick.Invoke ();
				}
		}
		/// <summary>
		/// Counts the chip text up or down from whatever number it currently shows. Commas are
		/// stripped before parsing, so "1,250" starts the count at 1250. If the text does not
		/// parse, TryParse leaves current at 0 and the count starts from zero. Killing the old
		/// count without completing it leaves its partly counted text in place, and the new count
		/// starts from that. When the count finishes, the field is cleared and the final value is
		/// written through SetNumber. JumpChips has the same body.
		/// </summary>
		internal void AnimateChips (long chips, bool animate)
		{
			if (m_ChipsTxt != null) {
				if (_chipsTxtJumpTw != null) {
					_chipsTxtJumpTw.Kill (false);
					}
				long current;
				long.TryParse (m_ChipsTxt.text.Replace (",", string.Empty), out current);
				_chipsTxtJumpTw = UIGame42TextHelper.CountNumber (m_ChipsTxt, current, chips, true).OnComplete (delegate () {
					this._chipsTxtJumpTw = null;
					UIGame42TextHelper.SetNumber (this.m_ChipsTxt, chips, true, 22) ;
					});
				}
		}
		internal void JumpChips (long chips, bool animate)
		{
			if (m_ChipsTxt != null) {
				if (_chipsTxtJumpTw != null) {
					_chipsTxtJumpTw.Kill (false);
					}
				long current;
				long.TryParse (m_ChipsTxt.text.Replace (",", string.Empty), out current);
				_chipsTxtJumpTw = UIGame42TextHelper.CountNumber (m_ChipsTxt, current, chips, true).OnComplete (delegate () {
					this._chipsTxtJumpTw = null;
					UIGame42TextHelper.SetNumber (this.m_ChipsTxt, chips, true, 22) ;
					});
				}
		}
		/// <summary>
		/// Wires the same three listeners and clears the win text exactly as Start does.
		/// </summary>
		private void SetupButtons ()
		{
			if (m_HeadBtn != null) {
				m_HeadBtn.onClick.AddListener (OnHeadBtnClicked);
				}
			if (m_NoSeatBtn != null) {
				m_NoSeatBtn.onClick.AddListener (OnNoSeatBtnClicked);
				}
			if (m_RobortCancelBtn != null) {
				m_RobortCancelBtn.onClick.AddListener (OnRobotCancelBtnClicked);
				}
			if (m_ChipsWinTxt != null) {
				// The win text stays active but empty, so ShowChipsWin only has to set its text,
				// colour and position.
				m_ChipsWinTxt.gameObject.SetActive (true);
				m_ChipsWinTxt.text = string.Empty;
				}
		}
		internal Transform GetTransform ()
		{
			return base.transform;
		}
		internal void ApplyHeadColor (Color color)
		{
			if (m_HeadImg != null) {
				m_HeadImg.color = color;
				}
		}
		/// <summary>
		/// Unity calls this once before the first frame. It registers the head, empty-seat and
		/// robot-cancel handlers.
		/// </summary>
		private void Start ()
		{
			if (m_HeadBtn != null) {
				m_HeadBtn.onClick.AddListener (OnHeadBtnClicked);
				}
			if (m_NoSeatBtn != null) {
				m_NoSeatBtn.onClick.AddListener (OnNoSeatBtnClicked);
				}
			if (m_RobortCancelBtn != null) {
				m_RobortCancelBtn.onClick.AddListener (OnRobotCancelBtnClicked);
				}
			if (m_ChipsWinTxt != null) {
				m_ChipsWinTxt.gameObject.SetActive (true);
				m_ChipsWinTxt.text = string.Empty;
				}
		}
		internal void SetWillStandupVisible (bool visible)
		{
			if (m_WillStandupRoot != null) {
				m_WillStandupRoot.SetActive (visible);
				}
		}
		/// <summary>
		/// Writes the value at once, with no counting tween. SetChipsText has the same body.
		/// </summary>
		internal void SetChips (long chips)
		{
			if (m_ChipsTxt != null) {
				UIGame42TextHelper.SetNumber (m_ChipsTxt, chips, true, 22);
				}
		}
		internal Image[] GetFlyChipImages ()
		{
			return m_FlyChips;
		}
		/// <summary>
		/// Activates every fly-chip image and starts its sprite animation. PlayFlyChips is
		/// identical, and DeactivateFlyChips and HideFlyChips undo the activation.
		/// </summary>
		internal void StartFlyChips ()
		{
			for (int idx = 0; idx < m_FlyChips.Length; idx++) {
				m_FlyChips [idx].gameObject.SetActive (true);
				m_FlyChips [idx].GetComponent<UISpriteAnimation> ().Play(true);
				}
		}
		internal void PlayFlyChips ()
		{
			for (int i = 0; i < m_FlyChips.Length; i++) {
				m_FlyChips [i].gameObject.SetActive (true);
				m_FlyChips [i].GetComponent<UISpriteAnimation> ().Play(true);
				}
		}
		/// <summary>
		/// Stops the particle system and hides its object. HideHeadExplosion does the same, and
		/// PlayHeadExplosion or ShowHeadExplosion reverses it.
		/// </summary>
		internal void StopHeadExplosion ()
		{
			if (m_HeadExplosion != null) {
				m_HeadExplosion.Stop();
				m_HeadExplosion.gameObject.SetActive(false);
				}
		}
		/// <summary>
		/// For the local player, both robot roots follow visible and the cancel Button component is
		/// enabled. For a watched seat, only the watch root follows visible, the player root is
		/// always hidden and the cancel button is disabled. SetRobotVisible is identical.
		/// </summary>
		internal void ShowRobot (bool visible, bool isPlayer)
		{
			if (isPlayer) {
				if (m_RobotRootForWatch != null) {
					m_RobotRootForWatch.SetActive (visible);
					}
				if (m_RobotRootForPlayer != null) {
					m_RobotRootForPlayer.SetActive (visible);
					}
				if (m_RobortCancelBtn != null) {
					// This toggles the Button component, not its GameObject, so
					// OnRobotCancelBtnClicked can disable it after one click and this method
					// re-enables it.
					m_RobortCancelBtn.enabled = true;
					}
				} else {
				if (m_RobotRootForWatch != null) {
					m_RobotRootForWatch.SetActive (visible);
					}
				if (m_RobotRootForPlayer != null) {
					m_RobotRootForPlayer.SetActive (false);
					}
				if (m_RobortCancelBtn != null) {
					m_RobortCancelBtn.enabled = false;
					}
				}
		}
		internal void ApplyHead (Sprite sprite, Color color)
		{
			if (m_HeadImg != null) {
				m_HeadImg.sprite = sprite;
				m_HeadImg.color = color;
				}
		}
		internal void SetDRootVisible (bool visible)
		{
			if (m_DRoot != null) {
				m_DRoot.SetActive (visible);
				}
		}
		/// <summary>
		/// The seated root and the empty-seat root are always set to opposite states.
		/// SetSitdownVisible is identical.
		/// </summary>
		internal void ShowSitdown (bool sitdown)
		{
			if (m_SitdownRoot != null) {
				m_SitdownRoot.gameObject.SetActive (sitdown);
				}
			if (m_NoSitdownRoot != null) {
				m_NoSitdownRoot.gameObject.SetActive (!sitdown);
				}
		}
		/// <summary>
		/// Hiding only deactivates the root and leaves any running sequence alone. Showing replays
		/// the banner animation and requires an Image on the root and at least two RectTransform
		/// children. Timeline: the fade-in runs from 0 to 0.3 s and the rise from y -66 to 0 runs
		/// from 0 to 1.5 s. From 0.4 to 1.6 s the first child slides from x -170 to 170 while the
		/// second slides from 170 to -170. A 0.5 s hold then ends the sequence at 2.1 s.
		/// SetWinTipVisible is identical.
		/// </summary>
		internal void ShowWinTip (bool visible)
		{
			if (m_WinTipRoot != null) {
				m_WinTipRoot.SetActive (visible);
				if (visible) {
					if (_winTipsTwSeq != null) {
						// Killing without completing skips the old OnComplete, so the banner is
						// not snapped to rest in the middle of the new run.
						_winTipsTwSeq.Kill (false);
						}
					Image tipImg = m_WinTipRoot.GetComponent<Image> ();
					Color shownCol = tipImg.color;
					shownCol.a = 1f;
					Color hiddenCol = tipImg.color;
					hiddenCol.a = 0f;
					// Forces the starting pose, transparent and 66 units low, so each showing
					// animates from the same point whatever state the last run left behind.
					tipImg.color = hiddenCol;
					tipImg.rectTransform.anchoredPosition = new Vector2 (0f, -66f);
					RectTransform firstRtf;
					firstRtf = m_WinTipRoot.transform.GetChild (0).transform as RectTransform;
					RectTransform secondRtf = m_WinTipRoot.transform.GetChild (1).transform as RectTransform;
					firstRtf.gameObject.SetActive (true);
					secondRtf.gameObject.SetActive (true);
					firstRtf.anchoredPosition = new Vector2 (-170f, 30f);
					secondRtf.anchoredPosition = new Vector2 (170f, -33f);
					_winTipsTwSeq = DOTween.Sequence ();
					_winTipsTwSeq.Append (tipImg.DOColor ( shownCol, 0.3f)).Insert (0f, tipImg.rectTransform.DOAnchorPosY (0f,
								1.5f, false)).Insert (0.4f, firstRtf.DOAnchorPosX ( 170f, 1.2f,
								false)).Insert (0.4f, secondRtf.DOAnchorPosX ( -170f, 1.2f,
								false)).AppendInterval ( 0.50f).OnComplete ( delegate () {
							// Leaves the banner opaque at its resting position and hides the two
							// sliding children. Clearing the field tells later calls nothing is
							// running.
							tipImg.rectTransform.anchoredPosition = Vector2.zero;
							tipImg.color = shownCol;
							firstRtf.gameObject.SetActive (false);
							secondRtf.gameObject.SetActive (false);
							_winTipsTwSeq = null;
							});
					}
				}
		}
		internal void PlayHeadExplosion ()
		{
			if (m_HeadExplosion != null) {
				m_HeadExplosion.gameObject.SetActive(true);
				m_HeadExplosion.Play();
				}
		}
		internal void SetChipsText (long chips)
		{
			if (m_ChipsTxt != null) {
				UIGame42TextHelper.SetNumber (m_ChipsTxt, chips, true, 22);
				}
		}
		internal void SetWillLobbyVisible (bool visible)
		{
			if (m_WillLobbyRoot != null) {
				m_WillLobbyRoot.SetActive (visible);
				}
		}
		internal void SetWaitVisible (bool visible)
		{
			if (m_WaitRoot != null) {
				m_WaitRoot.SetActive (visible);
				}
		}
		/// <summary>
		/// Floats a win or loss amount above the seat and then clears it. An amount of zero or more
		/// gets a leading "+" and the win colour, and a negative amount gets the grey colour.
		/// Timeline: fade in over 0.25 s, rise from y -44 to 44 over 1.5 s, hold for 0.5 s, then
		/// fade out over 0.25 s, 2.5 s in all. OnChipsWinTweenComplete then empties the text.
		/// SetChipsWin is identical.
		/// </summary>
		internal void ShowChipsWin (long win)
		{
			if (_chipsWinTxtTwSeq != null) {
				// Killed without completing, so the old completion does not blank the text that is
				// about to be written.
				_chipsWinTxtTwSeq.Kill (false);
				}
			if (m_ChipsWinTxt != null) {
				string text;
				Color baseCol;
				Color shownCol;
				Color hiddenCol;
				text = (win >= 0L ? "+" : string.Empty) + StringUtility.GetNumberString (win);
				baseCol = win >= 0L ? _winTextWinCol : _winTextLoseCol;
				shownCol = baseCol;
				shownCol.a = 1f;
				hiddenCol = baseCol;
				hiddenCol.a = 0f;
				UIGame42TextHelper.SetText (m_ChipsWinTxt, text, 32);
				m_ChipsWinTxt.rectTransform.anchoredPosition = new Vector2 (0f, -44f);
				m_ChipsWinTxt.color = hiddenCol;
				_chipsWinTxtTwSeq = DOTween.Sequence ();
				_chipsWinTxtTwSeq.Append ( m_ChipsWinTxt.DOColor ( shownCol, 0.25f)).Append ( m_ChipsWinTxt.rectTransform.DOAnchorPosY (44f, 1.5f,
							false)).AppendInterval ( 0.50f).Append ( m_ChipsWinTxt.DOColor ( hiddenCol, 0.25f)).OnComplete (OnChipsWinTweenComplete);
				}
		}
		/// <summary>
		/// Disabling the button first means repeated clicks send no further requests until
		/// ShowRobot or SetRobotVisible enables it again for the player.
		/// </summary>
		private void OnRobotCancelBtnClicked ()
		{
			if (m_RobortCancelBtn != null) {
				m_RobortCancelBtn.enabled = false;
				}
			UIGame42Root.GetInstance ().RequestCancelRobot ();
		}
		internal void ShowDRoot (bool visible)
		{
			if (m_DRoot != null) {
				m_DRoot.SetActive (visible);
				}
		}
		/// <summary>
		/// Shows remaining time as a radial fill and a whole-second number. If either value is zero
		/// or less, the countdown root is hidden, and the division below is never reached with a
		/// zero total. remain is capped at total. For example, remain 7.2 and total 10 give a fill
		/// of 0.72 and a display of 8. Remain 12 and total 10 give a fill of 1 and a display of 10.
		/// UpdateCountdown is identical.
		/// </summary>
		internal void SetCountdown (float remain, float total)
		{
			if (remain <= 0f || total <= 0f) {
				if (m_CountdownRootGo != null) {
					m_CountdownRootGo.SetActive (false);
					}
				} else {
				remain = remain > total ? total : remain;
				if (m_CountdownRootGo != null) {
					m_CountdownRootGo.SetActive (true);
					}
				float progress = remain / total;
				if (m_CountdownImg != null) {
					m_CountdownImg.fillAmount = progress;
					}
				int seconds;
				seconds = Mathf.CeilToInt (remain);
				if (m_CountdownTxt != null) {
					m_CountdownTxt.SetNumber (seconds);
					}
				}
		}
		internal Image[] GetFlyChips ()
		{
			return m_FlyChips;
		}
		/// <summary>
		/// Runs only as the completion of a sequence built while m_ChipsWinTxt was non-null, so it
		/// does not check for null again. ClearChipsWinText has the same body.
		/// </summary>
		private void OnChipsWinTweenComplete ()
		{
			m_ChipsWinTxt.text = string.Empty;
			_chipsWinTxtTwSeq = null;
		}
		private void OnPassTweenComplete ()
		{
			_passTw = null;
		}
		internal void SetSitdownVisible (bool sitdown)
		{
			if (m_SitdownRoot != null) {
				m_SitdownRoot.gameObject.SetActive (sitdown);
				}
			if (m_NoSitdownRoot != null) {
				m_NoSitdownRoot.gameObject.SetActive (!sitdown);
				}
		}
		/// <summary>
		/// Scale is reset to one on every call, so a pulse cut short by a kill never leaves the
		/// marker enlarged. Showing plays one pulse: two yoyo loops of 0.2 s take the scale from 1
		/// to 1.2 and back, 0.4 s in all. Hiding only deactivates the root. ShowPass is identical.
		/// </summary>
		internal void SetPassVisible (bool visible)
		{
			if (m_PassRoot != null) {
				m_PassRoot.transform.localScale = Vector3.one;
				m_PassRoot.SetActive (visible);
				if (visible) {
					if (_passTw != null) {
						_passTw.Kill (false);
						}
					_passTw = m_PassRoot.transform.DOScale ( 1.2f, 0.2f).SetLoops (2,
								LoopType.Yoyo).OnComplete (OnPassTweenComplete);
					}
				}
		}
		/// <summary>
		/// Plays the click sound from the localisation manager's CLICK path, then invokes
		/// onHeadBtnClick if anything subscribed. HandleHeadBtnClick has the same body, and the two
		/// no-seat handlers follow the same pattern with onNoSeatBtnClick.
		/// </summary>
		private void OnHeadBtnClicked ()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundKey.CLICK));
			if (onHeadBtnClick != null) {
				onHeadBtnClick.Invoke ();
				}
		}
		internal void HideFlyChips ()
		{
			for (int i = 0; i < m_FlyChips.Length; i++) {
				m_FlyChips [i].gameObject.SetActive (false);
				}
		}
		internal void SetNickname (string nickname)
		{
			if (m_NicknameTxt != null) {
				UIGame42TextHelper.SetText (m_NicknameTxt, nickname, 24);
				}
		}
		private void HandleHeadBtnClick ()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundKey.CLICK));
			if (onHeadBtnClick != null) {
				onHeadBtnClick.Invoke ();
				}
		}
		internal void ShowWait (bool visible)
		{
			if (m_WaitRoot != null) {
				m_WaitRoot.SetActive (visible);
				}
		}
		private void OnNoSeatBtnClicked ()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<Game42LocManager>.GetInstance().GetSoundPath(SoundKey.CLICK));
			if (onNoSeatBtnClick != null) {
				onNoSeatBtnClick.Invoke ();
				}
		}
		internal Transform GetRootTransform ()
		{
			return base.transform;
		}
		internal void ShowHeadExplosion ()
		{
			if (m_HeadExplosion != null) {
				m_HeadExplosion.gameObject.SetActive(true);
				m_HeadExplosion.Play();
				}
		}
		internal void HideHeadExplosion ()
		{
			if (m_HeadExplosion != null) {
				m_HeadExplosion.Stop();
				m_HeadExplosion.gameObject.SetActive(false);
				}
		}
		internal void SetChipsWin (long win)
		{
			if (_chipsWinTxtTwSeq != null) {
				_chipsWinTxtTwSeq.Kill (false);
				}
			if (m_ChipsWinTxt != null) {
				string text;
				Color baseCol;
				Color shownCol;
				Color hiddenCol;
				text = (win >= 0L ? "+" : string.Empty) + StringUtility.GetNumberString (win);
				baseCol = win >= 0L ? _winTextWinCol : _winTextLoseCol;
				shownCol = baseCol;
				shownCol.a = 1f;
				hiddenCol = baseCol;
				hiddenCol.a = 0f;
				UIGame42TextHelper.SetText (m_ChipsWinTxt, text, 32);
				m_ChipsWinTxt.rectTransform.anchoredPosition = new Vector2 (0f, -44f);
				m_ChipsWinTxt.color = hiddenCol;
				_chipsWinTxtTwSeq = DOTween.Sequence ();
				_chipsWinTxtTwSeq.Append ( m_ChipsWinTxt.DOColor ( shownCol, 0.25f)).Append ( m_ChipsWinTxt.rectTransform.DOAnchorPosY (44f, 1.5f,
							false)).AppendInterval ( 0.50f).Append ( m_ChipsWinTxt.DOColor ( hiddenCol, 0.25f)).OnComplete (OnChipsWinTweenComplete);
				}
		}
		internal void SetWinTipVisible (bool visible)
		{
			if (m_WinTipRoot != null) {
				m_WinTipRoot.SetActive (visible);
				if (visible) {
					if (_winTipsTwSeq != null) {
						_winTipsTwSeq.Kill (false);
						}
					Image tipImg = m_WinTipRoot.GetComponent<Image> ();
					Color shownCol = tipImg.color;
					shownCol.a = 1f;
					Color hiddenCol = tipImg.color;
					hiddenCol.a = 0f;
					tipImg.color = hiddenCol;
					tipImg.rectTransform.anchoredPosition = new Vector2 (0f, -66f);
					RectTransform firstRtf;
					firstRtf = m_WinTipRoot.transform.GetChild (0).transform as RectTransform;
					RectTransform secondRtf = m_WinTipRoot.transform.GetChild (1).transform as RectTransform;
					firstRtf.gameObject.SetActive (true);
					secondRtf.gameObject.SetActive (true);
					firstRtf.anchoredPosition = new Vector2 (-170f, 30f);
					secondRtf.anchoredPosition = new Vector2 (170f, -33f);
					_winTipsTwSeq = DOTween.Sequence ();
					_winTipsTwSeq.Append ( tipImg.DOColor ( shownCol, 0.3f)).Insert (0f, tipImg.rectTransform.DOAnchorPosY (0f,
								1.5f, false)).Insert ( 0.4f, firstRtf.DOAnchorPosX (170f, 1.2f,
								false)).Insert (0.4f, secondRtf.DOAnchorPosX ( -170f, 1.2f,
								false)).AppendInterval ( 0.50f).OnComplete ( delegate () {
							tipImg.rectTransform.anchoredPosition = Vector2.zero;
							tipImg.color = shownCol;
							firstRtf.gameObject.SetActive (false);
							secondRtf.gameObject.SetActive (false);
							_winTipsTwSeq = null;
							});
					}
				}
		}
		internal void SetHead (Sprite sprite, Color color)
		{
			if (m_HeadImg != null) {
				m_HeadImg.sprite = sprite;
				m_HeadImg.color = color;
				}
		}
		/// <summary>
		/// The seat index is zero-based but displayed one-based, so seat 0 shows as 1.
		/// SetSeatNumText is identical.
		/// </summary>
		internal void SetSeatNum (int seat)
		{
			if (m_SeatNumTxt != null) {
				UIGame42TextHelper.SetNumber (m_SeatNumTxt, seat + 1, false, 30);
				}
		}
		internal void SetHeadColor (Color color)
		{
			if (m_HeadImg != null) {
				m_HeadImg.color = color;
				}
		}
		private void ClearPassTween ()
		{
			_passTw = null;
		}
		/// <summary>
		/// Kill(true) jumps each of the first three tweens to its end and runs its OnComplete. As a
		/// result, the chip text shows its final target, the win text is emptied and the win banner
		/// snaps to rest, and each callback clears its own field. The pass pulse is killed without
		/// completing, so its scale stays where the pulse was until the next SetPassVisible or
		/// ShowPass. The method then hides the fly chips and the head explosion. ResetView is
		/// identical.
		/// </summary>
		internal void ResetAll ()
		{
			if (_chipsTxtJumpTw != null) {
				_chipsTxtJumpTw.Kill (true);
				}
			if (_chipsWinTxtTwSeq != null) {
				_chipsWinTxtTwSeq.Kill (true);
				}
			if (_winTipsTwSeq != null) {
				_winTipsTwSeq.Kill (true);
				}
			if (_passTw != null) {
				_passTw.Kill (false);
				}
			for (int i = 0; i < m_FlyChips.Length; i++) {
				m_FlyChips [i].gameObject.SetActive (false);
				}
			if (m_HeadExplosion != null) {
				m_HeadExplosion.Stop();
				m_HeadExplosion.gameObject.SetActive(false);
				}
		}
		internal void SetSeatNumText (int seat)
		{
			if (m_SeatNumTxt != null) {
				UIGame42TextHelper.SetNumber (m_SeatNumTxt, seat + 1, false, 30);
				}
		}
		internal void SetRobotVisible (bool visible, bool isPlayer)
		{
			if (isPlayer) {
				if (m_RobotRootForWatch != null) {
					m_RobotRootForWatch.SetActive (visible);
					}
				if (m_RobotRootForPlayer != null) {
					m_RobotRootForPlayer.SetActive (visible);
					}
				if (m_RobortCancelBtn != null) {
					m_RobortCancelBtn.enabled = true;
					}
				} else {
				if (m_RobotRootForWatch != null) {
					m_RobotRootForWatch.SetActive (visible);
					}
				if (m_RobotRootForPlayer != null) {
					m_RobotRootForPlayer.SetActive (false);
					}
				if (m_RobortCancelBtn != null) {
					m_RobortCancelBtn.enabled = false;
					}
				}
		}
		private void HandleRobotCancelBtnClick ()
		{
			if (m_RobortCancelBtn != null) {
				m_RobortCancelBtn.enabled = false;
				}
			UIGame42Root.GetInstance ().RequestCancelRobot ();
		}
		internal void ShowPass (bool visible)
		{
			if (m_PassRoot != null) {
				m_PassRoot.transform.localScale = Vector3.one;
				m_PassRoot.SetActive (visible);
				if (visible) {
					if (_passTw != null) {
						_passTw.Kill (false);
						}
					_passTw = m_PassRoot.transform.DOScale ( 1.2f, 0.2f).SetLoops (2,
								LoopType.Yoyo).OnComplete (OnPassTweenComplete);
					}
				}
		}
		internal void UpdateCountdown (float remain, float total)
		{
			if (remain <= 0f || total <= 0f) {
				if (m_CountdownRootGo != null) {
					m_CountdownRootGo.SetActive (false);
					}
				} else {
				remain = remain > total ? total : remain;
				if (m_CountdownRootGo != null) {
					m_CountdownRootGo.SetActive (true);
					}
				float progress = remain / total;
				if (m_CountdownImg != null) {
					m_CountdownImg.fillAmount = progress;
					}
				int seconds;
				seconds = Mathf.CeilToInt (remain);
				if (m_CountdownTxt != null) {
					m_CountdownTxt.SetNumber (seconds);
					}
				}
		}
		private void ClearChipsWinText ()
		{
			m_ChipsWinTxt.text = string.Empty;
			_chipsWinTxtTwSeq = null;
		}
		/// <summary>
		/// On the local player's seat, the nickname is hidden and the chips root moves up to y -69.
		/// On other seats, the nickname shows and the chips root sits at y -92. SetMySeatLayout is
		/// identical.
		/// </summary>
		internal void ApplyMySeatLayout (bool isMySeat)
		{
			if (m_NicknameTxt != null) {
				m_NicknameTxt.gameObject.SetActive (!isMySeat);
				}
			if (m_ChipsRootRtf != null) {
				m_ChipsRootRtf.anchoredPosition = new Vector2 (6f, isMySeat ? -69f : -92f);
				}
		}
		internal void ShowWillLobby (bool visible)
		{
			if (m_WillLobbyRoot != null) {
				m_WillLobbyRoot.SetActive (visible);
				}
		}
		internal void ResetView ()
		{
			if (_chipsTxtJumpTw != null) {
				_chipsTxtJumpTw.Kill (true);
				}
			if (_chipsWinTxtTwSeq != null) {
				_chipsWinTxtTwSeq.Kill (true);
				}
			if (_winTipsTwSeq != null) {
				_winTipsTwSeq.Kill (true);
				}
			if (_passTw != null) {
				_passTw.Kill (false);
				}
			for (int i = 0; i < m_FlyChips.Length; i++) {
				m_FlyChips [i].gameObject.SetActive (false);
				}
			if (m_HeadExplosion != null) {
				m_HeadExplosion.Stop();
				m_HeadExplosion.gameObject.SetActive(false);
				}
		}
		internal void SetNicknameText (string nickname)
		{
			if (m_NicknameTxt != null) {
				UIGame42TextHelper.SetText (m_NicknameTxt, nickname, 24);
				}
		}
		internal void SetMySeatLayout (bool isMySeat)
		{
			if (m_NicknameTxt != null) {
				m_NicknameTxt.gameObject.SetActive (!isMySeat);
				}
			if (m_ChipsRootRtf != null) {
				m_ChipsRootRtf.anchoredPosition = new Vector2 (6f, isMySeat ? -69f : -92f);
				}
		}
		internal void ShowWillStandup (bool visible)
		{
			if (m_WillStandupRoot != null) {
				m_WillStandupRoot.SetActive (visible);
				}
		}
	}
}
