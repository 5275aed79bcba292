// Stands in for the in-app billing service. Nothing is ever charged: a purchase is refused
// unless a test's own call marked that product paid, and restore returns only products bought.
// Answers come on a later frame and every request prints a "store:" line.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore {
	static HashSet<string> paid = new HashSet<string>();
	static List<string> bought = new List<string>();

	/// <summary>For tests only: the store will take payment for this product.</summary>
	public static void MarkPaid(string productId) { paid.Add(productId); }

	public static void Purchase(string productId, Action<bool> answer) {
		bool ok = productId != null && paid.Contains(productId);
		Host.Print("store", "purchase " + productId + (ok ? ": paid" : ": refused, not paid"));
		if (ok && !bought.Contains(productId)) bought.Add(productId);
		Host.later(() => answer(ok));
	}

	public static void Restore(Action<List<string>> answer) {
		List<string> list = new List<string>(bought);
		Host.Print("store", "restore: " + (list.Count == 0 ? "nothing bought" : string.Join(", ", list)));
		Host.later(() => answer(list));
	}
}
