// Stand-in for the Java side of the Google Analytics v3 library (libGoogleAnalyticsServices.jar,
// package com.google.analytics.tracking.android), which the 009 binding calls through JNIEnv.
// Hits are not sent anywhere: they are kept in GoogleAnalytics.HitLog, where the device and tests see them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleAnalytics
{
	public static class HitLog
	{
		static readonly List<IDictionary<string, string>> pending = new List<IDictionary<string, string>>();
		static readonly List<IDictionary<string, string>> dispatched = new List<IDictionary<string, string>>();

		public static IReadOnlyList<IDictionary<string, string>> Pending { get { lock (pending) return pending.ToList(); } }
		public static IReadOnlyList<IDictionary<string, string>> Dispatched { get { lock (pending) return dispatched.ToList(); } }
		public static IEnumerable<IDictionary<string, string>> All => Dispatched.Concat(Pending);

		internal static void Add(IDictionary<string, string> hit) { lock (pending) pending.Add(hit); }

		internal static void Dispatch()
		{
			lock (pending) {
				dispatched.AddRange(pending);
				pending.Clear();
			}
		}

		public static string Format(IDictionary<string, string> hit) =>
			string.Join(" ", hit.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
	}
}

namespace com.google.analytics.tracking.android
{
	public class MapBuilder
	{
		readonly Dictionary<string, string> map = new Dictionary<string, string>();

		public MapBuilder() { }

		public Dictionary<string, string> build() => new Dictionary<string, string>(map);
		public string get(string paramName) => map.TryGetValue(paramName, out var value) ? value : null;

		public MapBuilder set(string paramName, string paramValue)
		{
			if (paramName != null) {
				if (paramValue == null) map.Remove(paramName);
				else map[paramName] = paramValue;
			}
			return this;
		}

		public MapBuilder setAll(IDictionary<string, string> p0)
		{
			foreach (var p in p0 ?? new Dictionary<string, string>())
				set(p.Key, p.Value);
			return this;
		}

		// utm_source=...&utm_medium=... in a URL's query
		public MapBuilder setCampaignParamsFromUrl(string utmParams)
		{
			var names = new Dictionary<string, string> { ["utm_source"] = "&cs", ["utm_medium"] = "&cm", ["utm_campaign"] = "&cn", ["utm_term"] = "&ck", ["utm_content"] = "&cc", ["utm_id"] = "&ci" };
			var query = utmParams == null ? "" : utmParams.Substring(utmParams.IndexOf('?') + 1);
			foreach (var part in query.Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2 && names.ContainsKey(p[0])))
				set(names[part[0]], Uri.UnescapeDataString(part[1]));
			return this;
		}

		static MapBuilder Hit(string type) => new MapBuilder().set("&t", type);
		static string Text(object value) => value?.ToString();

		public static MapBuilder createAppView() => Hit("appview");

		public static MapBuilder createEvent(string category, string action, string label, Java.Lang.Long value) =>
			Hit("event").set("&ec", category).set("&ea", action).set("&el", label).set("&ev", Text(value));

		public static MapBuilder createException(string exceptionDescription, Java.Lang.Boolean fatal) =>
			Hit("exception").set("&exd", exceptionDescription).set("&exf", fatal != null && (bool)fatal ? "1" : "0");

		public static MapBuilder createItem(string transactionId, string name, string sku, string category, Java.Lang.Double price, Java.Lang.Long quantity, string currencyCode) =>
			Hit("item").set("&ti", transactionId).set("&in", name).set("&ic", sku).set("&iv", category)
				.set("&ip", Text(price)).set("&iq", Text(quantity)).set("&cu", currencyCode);

		public static MapBuilder createSocial(string network, string action, string target) =>
			Hit("social").set("&sn", network).set("&sa", action).set("&st", target);

		public static MapBuilder createTiming(string category, Java.Lang.Long intervalInMilliseconds, string name, string label) =>
			Hit("timing").set("&utc", category).set("&utt", Text(intervalInMilliseconds)).set("&utv", name).set("&utl", label);

		public static MapBuilder createTransaction(string transactionId, string affiliation, Java.Lang.Double revenue, Java.Lang.Double tax, Java.Lang.Double shipping, string currencyCode) =>
			Hit("transaction").set("&ti", transactionId).set("&ta", affiliation).set("&tr", Text(revenue))
				.set("&tt", Text(tax)).set("&ts", Text(shipping)).set("&cu", currencyCode);
	}

	public sealed class Fields
	{
		public static string contentGroup(int index) => "&cg" + index;
		public static string customDimension(int index) => "&cd" + index;
		public static string customMetric(int index) => "&cm" + index;
	}

	public interface ExceptionParser
	{
		string getDescription(string threadName, Exception throwable);
	}

	public abstract class ServiceManager
	{
		public abstract void dispatchLocalHits();
		public abstract void setForceLocalDispatch();
		public abstract void setLocalDispatchPeriod(int dispatchPeriodInSeconds);
	}

	// holds the hits until they are dispatched (here: moved to HitLog.Dispatched)
	public class GAServiceManager : ServiceManager
	{
		static readonly GAServiceManager instance = new GAServiceManager();
		int period = 1800;

		public static GAServiceManager getInstance() => instance;
		public override void dispatchLocalHits() => GoogleAnalytics.HitLog.Dispatch();
		public override void setForceLocalDispatch() => dispatchLocalHits();
		/// <summary>
		/// The period is only stored; unlike the library, no timer dispatches hits when each period
		/// ends. Here hits move to HitLog.Dispatched only on an explicit dispatch, when the last
		/// started activity stops, or at each send while the period is 0 or less.
		/// </summary>
		public override void setLocalDispatchPeriod(int dispatchPeriodInSeconds) { period = dispatchPeriodInSeconds; }
		internal bool DispatchAtOnce => period <= 0;
	}

	public class Tracker
	{
		readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public string get(string key) => fields.TryGetValue(key, out var value) ? value : null;

		public void set(string key, string value)
		{
			if (value == null) fields.Remove(key);
			else fields[key] = value;
		}

		// the hit's own parameters win over the tracker's
		public void send(IDictionary<string, string> parameters)
		{
			var hit = new Dictionary<string, string>(fields);
			foreach (var p in parameters ?? new Dictionary<string, string>())
				hit[p.Key] = p.Value;
			GoogleAnalytics.HitLog.Add(hit);
			if (GAServiceManager.getInstance().DispatchAtOnce)
				GAServiceManager.getInstance().dispatchLocalHits();
		}
	}

	// one tracker for the app; a started activity is a screen view; hits are dispatched when the last started activity stops
	public class EasyTracker : Tracker
	{
		static EasyTracker instance;
		int started;

		/// <summary>
		/// The context is ignored and no analytics.xml settings are read, unlike the library, which
		/// configures the tracker from the app's ga_ resources, such as its tracking id.
		/// </summary>
		public static EasyTracker getInstance(Android.Content.Context ctx) => instance ??= new EasyTracker();

		// automatic activity tracking: a screen view named after the activity's class
		public void activityStart(Android.App.Activity activity)
		{
			// Unlike the library, which sends screen views only when ga_autoActivityTracking is
			// on, this sends one for every start.
			started++;
			set("&cd", activity.GetType().FullName);
			send(MapBuilder.createAppView().build());
		}

		public void activityStop(Android.App.Activity activity)
		{
			if (--started <= 0) {
				started = 0;
				GAServiceManager.getInstance().dispatchLocalHits();
			}
		}
	}

	public class ExceptionReporter
	{
		readonly Tracker tracker;
		readonly ServiceManager serviceManager;
		readonly Java.Lang.Thread.IUncaughtExceptionHandler original;

		public ExceptionReporter(Tracker tracker, ServiceManager serviceManager, Java.Lang.Thread.IUncaughtExceptionHandler originalHandler, Android.Content.Context context)
		{
			this.tracker = tracker;
			this.serviceManager = serviceManager;
			original = originalHandler;
		}

		ExceptionParser exceptionParser;

		public ExceptionParser getExceptionParser() => exceptionParser;
		public void setExceptionParser(ExceptionParser parser) { exceptionParser = parser; }

		// a fatal exception hit, sent at once, then the original handler
		public void uncaughtException(Java.Lang.Thread t, Java.Lang.Throwable e)
		{
			var description = exceptionParser != null ? exceptionParser.getDescription(t?.Name, e) : e.GetType().Name + " (" + t?.Name + "): " + e.Message;
			tracker.send(MapBuilder.createException(description, new Java.Lang.Boolean(true)).build());
			serviceManager.dispatchLocalHits();
			original?.UncaughtException(t, e);
		}
	}
}
