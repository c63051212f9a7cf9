/*
 * Defines attributes placed on enum members that attach a description, an icon, a symbol, or
 * visibility and command flags, each paired with a static reader. A reader turns the enum value
 * into its member name, finds the matching field by reflection and returns the attribute's value
 * from that field. When the field or the attribute is missing, the string readers return an empty
 * string and the boolean readers return true, so undecorated members count as visible and as
 * commands.
 */
using System;
using System.Reflection;

namespace ZaltaRen.AL
{
    /// <summary>
    /// Attributo delle enumerazioni Gestionale che permette di indicare la descrizione
    /// in maniera programmatica
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Set once by the constructor and exposed read-only through Description.
        /// </summary>
        private readonly string description;
        /// <summary>
        /// Valore dell'attributo
        /// </summary>
        public string Description { get { return this.description; } }

        /// <summary>
        /// Crea l'attributo 
        /// </summary>
        public EnumDescriptionAttribute(string description)
        {
            this.description = description;
        }

        /// <summary>
        /// Lettura dell'attributo da enumeratore
        /// </summary>
        public static string GetAttributeValue<T>(T enumValue)
        {
            String attributo = "";

            // ToString yields a member name only for a single defined value. An undefined number
            // such as 5 becomes "5" and a combined flags value becomes "A, B", so no field is
            // found and the empty default stays. A null argument throws at GetType.
            var fi = enumValue.GetType().GetRuntimeField(enumValue.ToString());
            if (fi != null)
            {
                var attributes = fi.GetCustomAttributes(typeof(EnumDescriptionAttribute), true);
                // AllowMultiple is false, so at most one instance exists and element zero is that
                // one.
                if (attributes.Length > 0) attributo = ((EnumDescriptionAttribute)attributes[0]).Description;
            }

            return attributo;
        }
    }

    /// <summary>
    /// Attributo delle enumerazioni Gestionale che permette di indicare l'icona
    /// in maniera programmatica
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumIconaAttribute : Attribute
    {
        /// <summary>
        /// Holds the icon text, fixed at construction.
        /// </summary>
        private readonly string description;
        /// <summary>
        /// Valore dell'attributo
        /// </summary>
        public string Description { get { return this.description; } }

        /// <summary>
        /// Crea l'attributo 
        /// </summary>
        public EnumIconaAttribute(string description)
        {
            this.description = description;
        }

        /// <summary>
        /// Lettura dell'attributo da enumeratore
        /// </summary>
        public static string GetAttributeValue<T>(T enumValue)
        {
            String attributo = "";

            var fi = enumValue.GetType().GetRuntimeField(enumValue.ToString());
            if (fi != null)
            {
                // Uses the same lookup as the description reader but reads only
                // EnumIconaAttribute, so a member carrying only a description still returns an
                // empty string here.
                var attributes = fi.GetCustomAttributes(typeof(EnumIconaAttribute), true);
                if (attributes.Length > 0) attributo = ((EnumIconaAttribute)attributes[0]).Description;
            }

            return attributo;
        }
    }

    /// <summary>
    /// Attributo delle enumerazioni Gestionale che permette di indicare il simbolo
    /// in maniera programmatica
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumSymbolAttribute : Attribute
    {
        /// <summary>
        /// Holds the symbol text, fixed at construction.
        /// </summary>
        private readonly string description;
        /// <summary>
        /// Valore dell'attributo
        /// </summary>
        public string Description { get { return this.description; } }

        /// <summary>
        /// Crea l'attributo 
        /// </summary>
        public EnumSymbolAttribute(string description)
        {
            this.description = description;
        }

        /// <summary>
        /// Lettura dell'attributo da enumeratore
        /// </summary>
        public static string GetAttributeValue<T>(T enumValue)
        {
            String attributo = "";

            var fi = enumValue.GetType().GetRuntimeField(enumValue.ToString());
            if (fi != null)
            {
                // Reads only EnumSymbolAttribute; other attributes on the same member are ignored.
                var attributes = fi.GetCustomAttributes(typeof(EnumSymbolAttribute), true);
                if (attributes.Length > 0) attributo = ((EnumSymbolAttribute)attributes[0]).Description;
            }

            return attributo;
        }
    }

    /// <summary>
    /// Attributo delle enumerazioni Gestionale che permette di indicare se il magazzino
    /// deve essere visibile o meno
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumMagazzinoVisibleAttribute : Attribute
    {
        /// <summary>
        /// Fixed at construction; an explicit false is the only way to hide a member.
        /// </summary>
        private readonly bool visible;
        /// <summary>
        /// Valore dell'attributo
        /// </summary>
        public bool Visible { get { return this.visible; } }

        /// <summary>
        /// Crea l'attributo 
        /// </summary>
        public EnumMagazzinoVisibleAttribute(bool visible)
        {
            this.visible = visible;
        }

        /// <summary>
        /// Lettura dell'attributo da enumeratore
        /// </summary>
        public static bool GetAttributeValue<T>(T enumValue)
        {
            // Starts at true, so a member without this attribute is treated as visible.
            Boolean attributo = true;

            var fi = enumValue.GetType().GetRuntimeField(enumValue.ToString());
            if (fi != null)
            {
                var attributes = fi.GetCustomAttributes(typeof(EnumMagazzinoVisibleAttribute), true);
                if (attributes.Length > 0) attributo = ((EnumMagazzinoVisibleAttribute)attributes[0]).Visible;
            }

            return attributo;
        }
    }

    /// <summary>
    /// Attributo delle enumerazioni Gestionale che permette di indicare se il predocumento
    /// deve essere visibile o meno
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumPredocumentoVisibleAttribute : Attribute
    {
        /// <summary>
        /// Fixed at construction, like the warehouse visibility flag.
        /// </summary>
        private readonly bool visible;
        /// <summary>
        /// Valore dell'attributo
        /// </summary>
        public bool Visible { get { return this.visible; } }

        /// <summary>
        /// Crea l'attributo 
        /// </summary>
        public EnumPredocumentoVisibleAttribute(bool visible)
        {
            this.visible = visible;
        }

        /// <summary>
        /// Lettura dell'attributo da enumeratore
        /// </summary>
        public static bool GetAttributeValue<T>(T enumValue)
        {
            // Defaults to true, so predocument visibility is on unless a member is marked false.
            Boolean attributo = true;

            var fi = enumValue.GetType().GetRuntimeField(enumValue.ToString());
            if (fi != null)
            {
                var attributes = fi.GetCustomAttributes(typeof(EnumPredocumentoVisibleAttribute), true);
                if (attributes.Length > 0) attributo = ((EnumPredocumentoVisibleAttribute)attributes[0]).Visible;
            }

            return attributo;
        }
    }

    /// <summary>
    /// Attributo delle enumerazioni Gestionale che permette di indicare se il valore
    /// è un comando
    /// </summary>
    public class EnumCommandAttribute : Attribute
    {
        /// <summary>
        /// This class has no AttributeUsage of its own, so the default settings apply: any target
        /// is allowed, with one instance per target.
        /// </summary>
        private readonly bool isCommand;
        /// <summary>
        /// Valore dell'attributo
        /// </summary>
        public bool IsCommand { get { return this.isCommand; } }

        /// <summary>
        /// Crea l'attributo 
        /// </summary>
        public EnumCommandAttribute(bool isCommand)
        {
            this.isCommand = isCommand;
        }

        /// <summary>
        /// Lettura dell'attributo da enumeratore
        /// </summary>
        public static bool GetAttributeValue<T>(T enumValue)
        {
            // Defaults to true like the visibility readers, so an undecorated member reads as a
            // command. The cast reads the private isCommand field directly, which gives the same
            // value IsCommand returns.
            Boolean attributo = true;

            var fi = enumValue.GetType().GetRuntimeField(enumValue.ToString());
            if (fi != null)
            {
                var attributes = fi.GetCustomAttributes(typeof(EnumCommandAttribute), true);
                if (attributes.Length > 0) attributo = ((EnumCommandAttribute)attributes[0]).isCommand;
            }

            return attributo;
        }
    }
}
