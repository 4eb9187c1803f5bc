// Stand-in for MvvmCross's plugins (MvvmCross can't be had here): the plugin manager, the Messenger plugin
// (subscribe, unsubscribe, publish to the subscribers of a message type), the web-browser task interface,
// the main-thread dispatcher interface, and the text provider with its language binder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MvvmCross.Plugin
{
    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxPluginManager
    {
        void EnsurePluginLoaded<TPlugin>() where TPlugin : IMvxPlugin, new();
    }

    public class MvxPluginManager : IMvxPluginManager
    {
        private readonly HashSet<Type> _loaded = new HashSet<Type>();

        public void EnsurePluginLoaded<TPlugin>() where TPlugin : IMvxPlugin, new()
        {
            if (_loaded.Add(typeof(TPlugin)))
                new TPlugin().Load();
        }
    }
}

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender) { Sender = sender; }
        public object Sender { get; }
    }

    public sealed class MvxSubscriptionToken
    {
        internal MvxSubscriptionToken(Type messageType) { MessageType = messageType; }
        internal Type MessageType { get; }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message, bool isSticky = false) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        /// <summary>
        /// Each handler is held strongly until Unsubscribe removes its token; MvvmCross subscribes
        /// weakly by default, so there a handler whose token is collected stops receiving messages.
        /// </summary>
        private readonly Dictionary<MvxSubscriptionToken, Action<object>> _subscriptions = new Dictionary<MvxSubscriptionToken, Action<object>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            var token = new MvxSubscriptionToken(typeof(TMessage));
            lock (_subscriptions) _subscriptions[token] = m => deliveryAction((TMessage)m);
            return token;
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage
        {
            lock (_subscriptions) _subscriptions.Remove(token);
        }

        public void Publish<TMessage>(TMessage message, bool isSticky = false) where TMessage : MvxMessage
        {
            List<Action<object>> deliveries;
            lock (_subscriptions)
                deliveries = _subscriptions.Where(s => s.Key.MessageType.IsInstanceOfType(message)).Select(s => s.Value).ToList();
            foreach (var deliver in deliveries)
                deliver(message);
        }
    }

    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
    }
}

namespace MvvmCross.Plugin.WebBrowser
{
    public interface IMvxWebBrowserTask
    {
        void ShowWebPage(string url);
    }
}

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
    }
}

namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
        string GetText(string namespaceKey, string typeKey, string name, params object[] formatArgs);
        bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name);
        bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name, params object[] formatArgs);
    }

    public class MvxLanguageBinder
    {
        private readonly string _namespaceName;
        private readonly string _typeName;

        public MvxLanguageBinder(string namespaceName, string typeName)
        {
            _namespaceName = namespaceName;
            _typeName = typeName;
        }

        public string GetText(string entryKey) =>
            Mvx.IoCProvider.Resolve<IMvxTextProvider>().GetText(_namespaceName, _typeName, entryKey);

        public string GetText(string entryKey, params object[] args) =>
            Mvx.IoCProvider.Resolve<IMvxTextProvider>().GetText(_namespaceName, _typeName, entryKey, args);
    }
}

namespace MvvmCross.Logging
{
    // the core imports this namespace and takes nothing from it; a namespace exists for other assemblies only with a type in it
    internal static class NamespaceMarker { }
}
