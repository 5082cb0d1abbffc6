// Stand-in for DevExpress WPF: the localizer base (a string table per string-id enum) and the
// provider that holds the active localizer. Non-visual: no WPF types.
using System;
using System.Collections.Generic;
using DevExpress.Utils.Localization.Internal;

namespace DevExpress.Utils.Localization
{
    /// <summary>
    /// Texts of a control family, keyed by the string-id enum T. The table is filled on first use by
    /// PopulateStringTable; the base fills every id with its enum name.
    /// </summary>
    public abstract class XtraLocalizer<T> where T : struct
    {
        private static ActiveLocalizerProvider<T> _provider;
        private Dictionary<T, string> _strings;

        public static XtraLocalizer<T> Active
        {
            get
            {
                return _provider != null ? _provider.GetActiveLocalizer() : null;
            }

            set
            {
                if (_provider == null)
                {
                    _provider = new DefaultActiveLocalizerProvider<T>(value);
                }
                else
                {
                    _provider.SetActiveLocalizer(value);
                }
            }
        }

        public static void SetActiveLocalizerProvider(ActiveLocalizerProvider<T> provider)
        {
            _provider = provider;
        }

        public string GetLocalizedString(T id)
        {
            if (_strings == null)
            {
                _strings = new Dictionary<T, string>();
                PopulateStringTable();
            }

            string str;
            return _strings.TryGetValue(id, out str) ? str : id.ToString();
        }

        protected virtual void PopulateStringTable()
        {
            foreach (T id in Enum.GetValues(typeof(T)))
            {
                AddString(id, id.ToString());
            }
        }

        protected void AddString(T id, string str)
        {
            _strings[id] = str;
        }
    }
}

namespace DevExpress.Utils.Localization.Internal
{
    /// <summary>Holds the localizer that XtraLocalizer&lt;T&gt;.Active returns.</summary>
    public abstract class ActiveLocalizerProvider<T> where T : struct
    {
        public abstract XtraLocalizer<T> GetActiveLocalizer();

        public abstract void SetActiveLocalizer(XtraLocalizer<T> localizer);
    }

    /// <summary>Starts with the given localizer; setting Active replaces it.</summary>
    public class DefaultActiveLocalizerProvider<T> : ActiveLocalizerProvider<T> where T : struct
    {
        private XtraLocalizer<T> _active;

        public DefaultActiveLocalizerProvider(XtraLocalizer<T> defaultLocalizer)
        {
            _active = defaultLocalizer;
        }

        public override XtraLocalizer<T> GetActiveLocalizer()
        {
            return _active;
        }

        public override void SetActiveLocalizer(XtraLocalizer<T> localizer)
        {
            _active = localizer;
        }
    }
}
