/*
 * Wraps an ASL client so its data is fetched through Retry.Get and every failure turns into a
 * configurable default value instead of an error at the call site. A caller gets a wrapper from
 * one of the As extension methods, chains the On... and ValueWhenFailed calls to replace the no-op
 * handlers and default(T), then calls GetData. The list wrapper adds GetSingleListItem, which runs
 * GetData and then picks one item matching a predicate, with separate handlers for an empty list
 * and for zero or several matches.
 */
using System;
using ASL.Client;
using ASL.Abstract;
using System.Collections.Generic;
using System.Linq;

namespace ASLClient
{
    /// <summary>
    /// Handlers start as no-ops, so GetData can invoke them without null checks; each setter
    /// ignores a null argument, keeps the current handler and returns this for chaining.
    /// </summary>
    public class AslClientWrapper<T>
    {
        private readonly ASLClientBase<T> client;
        /// <summary>
        /// Action that is executed if the response from ASL is not successful
        /// or its Data property is null
        /// </summary>
        private Action<ServiceResponse<T>> dataNullAction;
        /// <summary>
        /// Action that is executed if the retrieved response is null
        /// </summary>
        private Action<ASLClientBase<T>> getResponseFailedAction;
        /// <summary>
        /// Action that is executed if sending the request failes. Provides access to
        /// the exception that cause the failure
        /// </summary>
        private Action<Exception> requestFailedAction;
        /// <summary>
        /// Default value of T or another default if Action is set
        /// </summary>
        private Func<T> getDefaultValue;
        internal AslClientWrapper(ASLClientBase<T> client)
        {
            this.client = client ?? throw new ArgumentNullException("AslClientWrapper: cannot wrap null value");
            getDefaultValue = GetDefaultValue;
            dataNullAction = Noop;
            getResponseFailedAction = Noop;
            requestFailedAction = Noop;
        }
        protected T GetDefaultValue()
        {
            return default(T);
        }
        protected void Noop() { }
        /// <summary>
        /// The generic Noop fits any single-argument Action field, so one method group serves all
        /// three handlers.
        /// </summary>
        protected void Noop<T1>(T1 arg) { }
        public AslClientWrapper<T> OnRequestFailed(Action<Exception> failAction = null)
        {
            if (failAction != null)
                requestFailedAction = failAction;
            return this;
        }
        public AslClientWrapper<T> OnGetResponseFailed(Action<ASLClientBase<T>> failAction = null)
        {
            if (failAction != null)
                getResponseFailedAction = failAction;
            return this;
        }
        public AslClientWrapper<T> OnNullData(Action<ServiceResponse<T>> failAction = null)
        {
            if (failAction != null)
                dataNullAction = failAction;
            return this;
        }
        public AslClientWrapper<T> ValueWhenFailed(Func<T> defaultValueFunc = null)
        {
            if (defaultValueFunc != null)
                getDefaultValue = defaultValueFunc;
            return this;
        }
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, each calling its handler
        /// before returning getDefaultValue(): an exception from Retry.Get goes to
        /// requestFailedAction, a null response to getResponseFailedAction, and both an
        /// unsuccessful response and null Data to dataNullAction. The language reaches Retry.Get
        /// only when non-empty.
        /// </summary>
        public T GetData(string language = null)
        {
            ServiceResponse<T> response = null;
            try
            {
                response = string.IsNullOrEmpty(language)
                    ? Retry.Get(client)
                    : Retry.Get(client, language);
            }
            catch (Exception ex)
            {
                requestFailedAction(ex);
                return getDefaultValue();
            }
            if (response == null)
            {
                getResponseFailedAction(client);
                return getDefaultValue();
            }
            if (!response.ResponseInfo.IsSuccess)
            {
                dataNullAction(response);
                return getDefaultValue();
            }
            if (response.Data == null)
            {
                dataNullAction(response);
                return getDefaultValue();
            }
            return response.Data;
        }
    }
    /// <summary>
    /// The re-declared setters hide the base ones with new so chaining keeps the derived type and
    /// OnDataEmptyList stays reachable; called through a base-typed reference they return the base
    /// wrapper.
    /// </summary>
    public class AslClientWrapperEnumerable<T> : AslClientWrapper<List<T>>
    {
        private Action dataEmptyListAction;
        private Func<T> getDefaultListItem;
        private Action singleItemFailedAction;
        internal AslClientWrapperEnumerable(ASLClientBase<List<T>> client)
            : base(client)
        {
            dataEmptyListAction = Noop;
            getDefaultListItem = () => default(T);
            singleItemFailedAction = Noop;
        }
        new public AslClientWrapperEnumerable<T> OnRequestFailed(Action<Exception> failAction = null)
        {
            base.OnRequestFailed(failAction);
            return this;
        }
        new public AslClientWrapperEnumerable<T> OnGetResponseFailed(Action<ASLClientBase<List<T>>> failAction = null)
        {
            base.OnGetResponseFailed(failAction);
            return this;
        }
        new public AslClientWrapperEnumerable<T> OnNullData(Action<ServiceResponse<List<T>>> failAction = null)
        {
            base.OnNullData(failAction);
            return this;
        }
        new public AslClientWrapperEnumerable<T> ValueWhenFailed(Func<List<T>> defaultValueFunc = null)
        {
            base.ValueWhenFailed(defaultValueFunc);
            return this;
        }
        public AslClientWrapperEnumerable<T> OnDataEmptyList(Action failAction = null)
        {
            if (failAction != null)
                dataEmptyListAction = failAction;
            return this;
        }
        public AslClientWrapperEnumerable<T> OnSingleItemFailed(Action failAction = null)
        {
            if (failAction != null)
                singleItemFailedAction = failAction;
            return this;
        }
        public AslClientWrapperEnumerable<T> ListItemWhenFailed(Func<T> defaultValueFunc = null)
        {
            if (defaultValueFunc != null)
                getDefaultListItem = defaultValueFunc;
            return this;
        }
        /// <summary>
        /// GetData runs without a language and fires its own handlers. A null list returns the
        /// default item without dataEmptyListAction, so with the default ValueWhenFailed a failed
        /// request never reaches the empty-list handler; it fires only for a real empty list or one
        /// supplied by ValueWhenFailed. Single throws for zero or several matches, and the catch
        /// also takes predicate exceptions, all ending in singleItemFailedAction and the default
        /// item.
        /// </summary>
        public T GetSingleListItem(Func<T, bool> filterPredicate)
        {
            var items = GetData();
            if (items == null)
                return getDefaultListItem();
            if (!items.Any())
            {
                dataEmptyListAction();
                return getDefaultListItem();
            }
            try
            {
                return items.Single(filterPredicate);
            }
            catch
            {
                singleItemFailedAction();
                return getDefaultListItem();
            }
        }
    }
    /// <summary>
    /// For a list-typed client C# overload resolution picks the more specific List&lt;T&gt;
    /// overload and returns the enumerable wrapper; both throw on a null client. The wrapper
    /// constructors are internal, so outside this assembly these methods are the only way to get
    /// one.
    /// </summary>
    public static class AslClientBaseExtension
    {
        public static AslClientWrapperEnumerable<T> As<T>(this ASLClientBase<List<T>> client)
        {
            if (client == null)
                throw new ArgumentNullException("As() got a null AslClient");
            return new AslClientWrapperEnumerable<T>(client);
        }
        public static AslClientWrapper<T> As<T>(this ASLClientBase<T> client)
        {
            if (client == null)
                throw new ArgumentNullException("As() got a null AslClient");
            return new AslClientWrapper<T>(client);
        }
    }
}
