// Stand-in for the app store (Android Market in-app billing, not rebuilt): every request is answered unpaid unless a test's own PayNext paid that product.
using System;
using System.Collections.Generic;

public static class AppStore
{
	private static readonly List<string> toPay = new List<string>();

	public static bool Request(string productId)
	{
		bool paid = toPay.Remove(productId);
		Console.WriteLine("AppStore: " + productId + (paid ? " paid" : " unpaid"));
		return paid;
	}

	public static void PayNext(string productId)
	{
		toPay.Add(productId);
	}
}
