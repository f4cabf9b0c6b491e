/*
 * An observable user profile for data binding. Fixed properties such as Name, Email or Sex are
 * stored through bc, and each setter raises a change notification under its own name. Free-form
 * values go into CustomDictionary as strings through typed Add, Update and Get methods, which
 * raise notifications using the key as the property name. AvatarImage falls back to a placeholder
 * chosen from Sex and is reset whenever Sex changes. Flush wipes only the custom part and leaves
 * the fixed properties untouched.
 */
using MobileFramework.Core.Utility.Binder;
using MobileFramework.Core.Utility.ListView;
using MobileFramework.Log;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobileFramework.Engine.Authentication
{
    /// <summary>
    /// Implementa i dati più frequenti di un profilo operativo
    /// </summary>
    public class UserInfoStandard : ObservableObject
    {
        public static String PREFERENCE_SEX = "user.sex";
        /// <summary>
        /// MALE and FEMALE match the values documented on Sex.
        /// </summary>
        public static String MALE = "Male";
        public static String FEMALE = "Female";
        public static String ANONYMOUS = "Anonymous";

        public static String GROUP_CODE = "group.code";
        public static String GROUP_MODE = "group.mode";
        public static String GROUP_LEVEL = "group.level";

        /// <summary>
        /// Starts out holding the defaults from PasswordRules, so reading it needs no null check
        /// unless code assigns null.
        /// </summary>
        public PasswordRules PasswordRules { get; set; } = new PasswordRules();

        #region [ Standard Property ]
        IBindingPropertyContainer bc = new BindingPropertyContainer();

        /// <summary>
        /// Each of these setters stores the value in bc and then calls OnPropertyChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public int IdentityKey
        {
            get { return bc.Get<int>(); }
            set { bc.Set<int>(value); OnPropertyChanged(nameof(IdentityKey)); }
        }

        public String Name
        {
            get { return bc.Get<String>(); }
            set { bc.Set<String>(value); OnPropertyChanged(nameof(Name)); }
        }

        public String FamilyName
        {
            get { return bc.Get<String>(); }
            set { bc.Set<String>(value); OnPropertyChanged(nameof(FamilyName)); }
        }

        public String NickName
        {
            get { return bc.Get<String>(); }
            set { bc.Set<String>(value); OnPropertyChanged(nameof(NickName)); }
        }

        public String Avatar
        {
            get { return bc.Get<String>(); }
            set { bc.Set<String>(value); OnPropertyChanged(nameof(Avatar)); }
        }

        public String UserName
        {
            get { return bc.Get<String>(); }
            set { bc.Set<String>(value); OnPropertyChanged(nameof(UserName)); }
        }

        public String BusinessName
        {
            get { return bc.Get<String>(); }
            set { bc.Set<String>(value); OnPropertyChanged(nameof(BusinessName)); }
        }

        public String Email
        {
            get { return bc.Get<String>(); }
            set { bc.Set<String>(value); OnPropertyChanged(nameof(Email)); }
        }

        public String Phone
        {
            get { return bc.Get<String>(); }
            set { bc.Set<String>(value); OnPropertyChanged(nameof(Phone)); }
        }

        /// <summary>
        /// In caso di persona fisica corrisponde al nome e cognome
        /// </summary>
        public String FullName
        {
            get { return bc.Get<String>(); }
            set { bc.Set<String>(value); OnPropertyChanged(nameof(FullName)); }
        }

        /// <summary>
        /// Maschile/Femminile o altro
        /// Values: Male, Female
        /// </summary>
        public String Sex
        {
            get { return bc.Get<String>(); }
            // Clearing _image and notifying AvatarImage makes the next read choose the placeholder
            // for the new sex. Any image that was set explicitly is discarded as well.
            set { bc.Set(value); OnPropertyChanged(nameof(Sex)); _image = null; OnPropertyChanged(nameof(AvatarImage)); }
        }

        public String Pec
        {
            get { return bc.Get<String>(); }
            set { bc.Set(value); OnPropertyChanged(nameof(Pec)); }
        }
        #endregion

        ImageSource _image;
        /// <summary>
        /// Filled lazily from DefaultResourceCatalogue using the current Sex; setting it to null
        /// makes the next read choose the placeholder again.
        /// </summary>
        public ImageSource AvatarImage
        {
            get
            {
                if (_image == null)
                {
                    _image = DefaultResourceCatalogue.Instance.ProfilePlaceholder(Sex);
                }
                return _image;
            }
            set
            {
                _image = value;
                OnPropertyChanged(nameof(AvatarImage));
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key already exists, so use Update to
        /// overwrite. The key also serves as the property name in the notification.
        /// </summary>
        public void Add(string key, String value)
        {
            CustomDictionary.Add(key, value);
            OnPropertyChanged(key);
        }

        public void Add(string key, Boolean value)
        {
            // bool.ToString gives "True" or "False", which Boolean.Parse in GetBool reads back.
            CustomDictionary.Add(key, value.ToString());
            OnPropertyChanged(key);
        }

        public void Add(string key, int value)
        {
            CustomDictionary.Add(key, value.ToString());
            OnPropertyChanged(key);
        }

        public void Update(string key, String value)
        {
            // The indexer inserts a missing key or replaces an existing one, so Update never fails
            // on a duplicate key.
            CustomDictionary[key] = value;
            OnPropertyChanged(key);
        }
        public void Update(string key, Boolean value)
        {
            CustomDictionary[key] = value.ToString();
            OnPropertyChanged(key);
        }

        public void Update(string key, int value)
        {
            CustomDictionary[key] = value.ToString();
            OnPropertyChanged(key);
        }

        /// <summary>
        /// The overload is chosen by the type of defaultValue: Get("k", 5) goes to GetInt and
        /// Get("k", true) goes to GetBool.
        /// </summary>
        public string Get(String key, String defaultValue)
        {
            return GetString(key, defaultValue);
        }

        /// <summary>
        /// A missing key and a stored empty string both return defaultValue; for example, a stored
        /// "" with default "n/a" returns "n/a".
        /// </summary>
        public string GetString(String key, String defaultValue = "")
        {
            String _out = null;
            CustomDictionary.TryGetValue(key, out _out);
            if (String.IsNullOrEmpty(_out))
                _out = defaultValue;
            return _out;
        }

        public int Get(String key, int defaultValue)
        {
            return GetInt(key, defaultValue);
        }

        public int GetInt(String key, int defaultValue = 0)
        {
            String _out = null;
            CustomDictionary.TryGetValue(key, out _out);

            if (String.IsNullOrEmpty(_out))
                return defaultValue;
            try
            {
                // Convert.ToInt32 throws for text like "12a" or for a number outside the int
                // range; the catch logs the error and returns defaultValue.
                return Convert.ToInt32(_out);
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(() => { return "Error convert int value for key '" + key + "' => '" + _out + "'"; }, ex);
                return defaultValue;
            }
        }

        public Boolean Get(String key, bool defaultValue)
        {
            return GetBool(key, defaultValue);
        }

        public Boolean GetBool(String key, Boolean defaultValue = false)
        {
            String _out = null;
            CustomDictionary.TryGetValue(key, out _out);

            if (String.IsNullOrEmpty(_out))
                return defaultValue;
            try
            {
                // Boolean.Parse accepts "true" or "false" in any case, with surrounding
                // whitespace. Anything else, such as "1", is logged and returns defaultValue.
                return Boolean.Parse(_out);
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(() => { return "Error convert bool value for key '" + key + "' => '" + _out + "'"; }, ex);
                return defaultValue;
            }
        }

        /// <summary>
        /// Raises no change notification for the removed keys.
        /// </summary>
        public void CustomDictionaryClear()
        {
            CustomDictionary.Clear();
        }

        /// <summary>
        /// Stays null until SetCustomInfo or Flush assigns it.
        /// </summary>
        public IUserInfoCustom CustomInfo { get; private set; }
        public readonly Dictionary<String, String> CustomDictionary = new Dictionary<String, String>();

        public void SetCustomInfo(IUserInfoCustom customInfo)
        {
            CustomInfo = customInfo;
        }

        /// <summary>
        /// After this call CustomInfo is an empty implementation rather than null. The standard
        /// properties, PasswordRules and AvatarImage keep their values.
        /// </summary>
        public void Flush()
        {
            CustomDictionaryClear();
            CustomInfo = new UserInfoCustomEmpty();
        }

		/// <summary>
		/// A plain auto-property: unlike the other properties, setting it raises no change
		/// notification.
		/// </summary>
		public Boolean LockChangePassword { get; set; }
	}
}
