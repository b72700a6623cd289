/*
 * Keeps the player's inbox current: once the game is online, a loop polls the server every refresh
 * interval while anyone is subscribed, and each new subscriber gets the cached inbox at once.
 * Requests send the last update stamp, and during the inbox tutorial steps fixed tutorial inboxes
 * take the server's place. ForceUpdate drops an in-flight request by clearing updating, and that
 * stale response then starts a fresh request.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class InboxManager : Singleton<InboxManager> {
	public Inbox inbox;
	private bool forceNextUpdate = false;
	private bool updating = false;
	private float lastUpdatedTime = 0;
	private Action<Inbox> forceUpdateCallback;

	public delegate void InboxSuscribeHandler(Inbox inbox);
	private event InboxSuscribeHandler suscribers;
	public event InboxSuscribeHandler OnInboxUpdated {
		add {
			suscribers += value;
			// While a forced update is pending, the new subscriber waits for it instead of
			// receiving the cached inbox, which may still be null.
			if (!forceNextUpdate) {
				value(inbox);
				if (Time.realtimeSinceStartup - lastUpdatedTime >= refreshInterval) {
					UpdateInbox();
				}
			}
		}
		remove { suscribers -= value; }
	}

	float refreshInterval {
		// 5 seconds is used until client data exists.
		get { return (ClientDataModel.current == null) ? 5f : ClientDataModel.current.generalConfigDM.inboxRefreshInterval; }
	}

	IEnumerator Start(){
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		StartCoroutine(UpdateCoroutine());
	}

	IEnumerator UpdateCoroutine() {
		// The interval is read once, so later config changes do not alter the poll period.
		YieldInstruction waitInstruction = new WaitForSeconds(refreshInterval);
		while(true) {
			if (suscribers != null) {
				UpdateInbox();
			}
			yield return waitInstruction;
		}
	}

	void UpdateInbox() {
		if (updating) { return; }
		updating = true;
		long lastUpdate = 0;
		if (inbox != null) {
			lastUpdate = inbox.lastUpdate;
		}
		if (!TutorialState.IsDone) {
			switch(TutorialState.currentStep) {
				case TutorialState.Step.Inbox_MenuButton:
				case TutorialState.Step.Inbox_AcceptAll:
					inbox = TutorialHardcodeManager.tutorialInbox;
					break;
				case TutorialState.Step.MigrationStart:
				case TutorialState.Step.MigrationInboxA_MenuButton:
				case TutorialState.Step.MigrationInboxA_Detail:
				case TutorialState.Step.MigrationInboxA_AcceptAll:
					inbox = MigrationTutorialHardcodeManager.tutorialInboxA;
					break;
			}
			updating = false;
			lastUpdatedTime = Time.realtimeSinceStartup;
			forceNextUpdate = false;
			if (suscribers != null) {
				suscribers(inbox);
			}
			if (forceUpdateCallback != null) {
				forceUpdateCallback(inbox);
				forceUpdateCallback = null;
			}
			return;
		}
		SessionManager.instance.GetInbox(lastUpdate, (resp) => {
			// ForceUpdate cleared updating, so this response is discarded and a new request is
			// made.
			if (!updating) { //Invalidated, get latest inbox
				UpdateInbox();
				return;
			}
			updating = false;
			lastUpdatedTime = Time.realtimeSinceStartup;
			forceNextUpdate = false;
			// A null payload keeps the previous inbox and skips subscribers, but still answers a
			// forced caller.
			if (resp.payload == null) {
				if (forceUpdateCallback != null) {
					forceUpdateCallback(inbox);
					forceUpdateCallback = null;
				}
				return; //No messages, return
			}
			inbox = resp.payload;
			if (suscribers != null) {
				suscribers(inbox);
			}
			if (forceUpdateCallback != null) {
				forceUpdateCallback(inbox);
				forceUpdateCallback = null;
			}
		});
	}

	public void ForceUpdate(Action<Inbox> cb) {
		forceNextUpdate = true;
		if (cb != null) {
			// A null callback keeps any earlier pending one.
			forceUpdateCallback = cb;
		}
		if (updating) {
			Log.Info("InboxManager.Invalidate cancelling existing request");
			updating = false;
		} else {
			Log.Debug("InboxManager.Invalidate starting new request");
			UpdateInbox();
		}
	}
}
