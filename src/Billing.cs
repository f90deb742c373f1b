/*
 * Declares the callback interfaces and result enums that other code implements or returns, for
 * billing, screen navigation, login, paging and effects. The declarations hold no logic. Billing
 * code reports problems through billingComplain, with one purchase or a list of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public interface BillingListener
{
	void billingComplain(string message, Purchase purchase);
	void billingComplain(string message, List<Purchase> purchase);
	void billingAlert(string message);
	void billingSetWaitScreen(bool set);
	void billingUpdateUi();
	void billingConsumeFinished(string itemType, string sku, string orderID);
}

public interface NetworkReconnector
{
	void onNetworkReconnect(uint requestID);
}

public interface DownloadThreadCaller
{
	bool isDownloadThreadCalling();
}

public interface GloginListener
{
	/// <summary>
	/// The bool? parameter can carry null as well as true or false, so implementers must handle all
	/// three cases.
	/// </summary>
	void gloginRefresh(bool? isSignedIn, string googleEmail, string googleName, string waitingMsg);
}

public interface Pagable
{
	void onPageChanged(int curPage, float speed);
}

public interface JEffectListener
{
	bool onEffectStop(JEffect effect, string command);
}

/// <summary>
/// Outcome values of some operation, with ERROR as the failure case.
/// </summary>
public enum ResultCode
{
	EXISTED,
	COMPOSED,
	LOADED,
	ERROR
}

public interface ResultLogin
{
	bool isSucc();
	string getMessage();
	string getFullName();
	string getOrgName();
	int? getUseridx();
}

public interface ScreenContainer
{
	void changeScreen(Screen newScreen, string msg);
	void pushScreen(Screen newScreen);
	void popScreen();
	Screen getCurrentScreen();
	Screen getNextScreen();
	void DoGame();
}

public enum SetImageResult
{
	ERROR,
	DOWN_ASYNC,
	MALFORMED_URL,
	OK,
	LOADED
}
