/*
 * Keeps the application's hotkey bindings in one shared static list, read from an XML file and
 * written back to it. The static constructor fills HKeys through LoadSettings, which falls back to
 * Default. Reload repeats that load, and Save serializes whatever HKeys holds at that moment. Each
 * Hkey pairs an ID and description with a key, an optional modifier and a display string built
 * from the two.
 */
using System;
using System.Xml.Serialization;

namespace Scalper
{
  public static class HotKeysHelper
    {

        /// <summary>
        /// Relative path, so the file resolves against the current working directory, not the
        /// executable's folder.
        /// </summary>
        static string ConfigFile = "HotKeys.cfg";
        public static System.ComponentModel.BindingList<Scalper.Hkey> HKeys { get; set; }

        /// <summary>
        /// Loading happens on first use of the class; a malformed file gives the defaults.
        /// </summary>
        static HotKeysHelper() {
            HKeys = LoadSettings();

        }        
        /// <summary>
        /// FileMode.Create truncates an existing file, so the new XML fully replaces the old
        /// contents; the read-only Shortcut property is not written.
        /// </summary>
        public static void Save()
        {
            using (System.IO.StreamWriter stream = new System.IO.StreamWriter(System.IO.File.Open(ConfigFile, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite)))
            {

                XmlSerializer serializer = new XmlSerializer(typeof(System.ComponentModel.BindingList<Hkey>));
                serializer.Serialize(stream.BaseStream, HKeys);
            }
        }


        public static void Reload()
        {
            // Assigns a new list instance, so controls or code still holding the previous list
            // keep seeing the old bindings.
            HKeys = LoadSettings();
        }


        private static System.ComponentModel.BindingList<Hkey> LoadSettings()
        {
            // Defaults are used when the file is missing, is not valid XML or holds a different
            // root type.
            if (System.IO.File.Exists(ConfigFile))
            {
                using (System.IO.StreamReader stream = new System.IO.StreamReader(System.IO.File.Open(ConfigFile, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(System.ComponentModel.BindingList<Hkey>));
                    object obj = null;
                    // Only InvalidOperationException, which XmlSerializer raises for malformed
                    // content, is swallowed; I/O errors propagate, and from the static constructor
                    // they would surface as a type-initialization failure.
                    try { obj = serializer.Deserialize(stream.BaseStream); }
                    catch (InvalidOperationException) { }
                    if (obj is System.ComponentModel.BindingList<Hkey> hkeys)
                    {
                        return hkeys;
                    }


                }
            }

            return Default();
           
        }


        /// <summary>
        /// Built fresh on each call, with ID values 0 through 7 and no modifier, so each default
        /// Shortcut is just the key name.
        /// </summary>
        private static System.ComponentModel.BindingList<Hkey> Default()
        {
            System.ComponentModel.BindingList<Hkey> hkeys = new System.ComponentModel.BindingList<Hkey>();

            hkeys.Add(new Hkey() { ID = 0, Description = "Купить по рынку", KeyCode = System.Windows.Forms.Keys.Up });
            hkeys.Add(new Hkey() { ID = 1, Description = "Продать по рынку", KeyCode = System.Windows.Forms.Keys.Down });
            hkeys.Add(new Hkey() { ID = 2, Description = "Покупать лучшим", KeyCode = System.Windows.Forms.Keys.Left });
            hkeys.Add(new Hkey() { ID = 3, Description = "Продавать лучшим", KeyCode = System.Windows.Forms.Keys.Right });
            hkeys.Add(new Hkey() { ID = 4, Description = "Закрыть по рынку", KeyCode = System.Windows.Forms.Keys.Space });
            hkeys.Add(new Hkey() { ID = 5, Description = "Снять все заявки", KeyCode = System.Windows.Forms.Keys.Delete });
            hkeys.Add(new Hkey() { ID = 6, Description = "Начать экспорт по DDE", KeyCode = System.Windows.Forms.Keys.Home });
            hkeys.Add(new Hkey() { ID = 7, Description = "Остановить экспорт по DDE", KeyCode = System.Windows.Forms.Keys.End });
            return hkeys;
        }
    }


    public class Hkey {
        int id;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        System.Windows.Forms.Keys keyCode;

        public System.Windows.Forms.Keys KeyCode
        {
            get { return keyCode; }
            set { keyCode = value; }
        }
        System.Windows.Forms.Keys modifier;

        public System.Windows.Forms.Keys Modifier
        {
            get { return modifier; }
            set { modifier = value; }
        }

        /// <summary>
        /// Joins the modifier and key names: for Modifier = Control and KeyCode = Up it yields
        /// "Control+Up", and with Modifier = None just "Up".
        /// </summary>
        public string Shortcut {
            get {
                string MODS = Modifier != System.Windows.Forms.Keys.None ? Modifier.ToString().Replace(",", "+") + "+" : string.Empty;
                return MODS + KeyCode.ToString();
            }
        }


    }
}
