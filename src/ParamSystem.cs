/*
 * Exposes PlayerPrefs keys as typed value properties that read or write storage on every access
 * and cache nothing.
 */
using UnityEngine;

namespace Game.ParamSystem
{
    public class IntSaveParam
    {
        private readonly string _key;
        private readonly int _defaultValue;

        public IntSaveParam(string key, int defaultValue)
        {
            _key = key;
            _defaultValue = defaultValue;
        }

        public int value
        {
            get { return PlayerPrefs.GetInt(_key, _defaultValue); }
            set { PlayerPrefs.SetInt(_key, value); }
        }
    }

    public class BoolSaveParam
    {
        private readonly IntSaveParam _param;

        public BoolSaveParam(string key, bool defaultValue)
        {
            // Stores the bool as the int 1 or 0, and any nonzero stored int reads back as true.
            _param = new IntSaveParam(key, defaultValue ? 1 : 0);
        }

        public bool value
        {
            get { return _param.value != 0; }
            set { _param.value = value ? 1 : 0; }
        }
    }
}
