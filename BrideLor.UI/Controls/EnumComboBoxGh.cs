/*
 * Fills a ComboBoxGh with the members of an enum and exposes the selected member as its enum
 * value. The enum type comes from the declared type of BoundProperty on BoundType when both are
 * set, and otherwise from EnumType. Each item wraps the member's FieldInfo and shows its
 * DescriptionAttribute text or, failing that, its name. Both constructors set Mandatory, which
 * hides the inherited delete button.
 */
using System;
using System.ComponentModel;
using System.Reflection;
namespace BrideLor.UI.Controls
{
    public class EnumComboBoxGh : ComboBoxGh
    {
        #region Classe interne : items
        /// <summary>
        /// Wraps one enum member: the combo displays Description through ToString, and the enum
        /// value is read back through FieldInfo.
        /// </summary>
        private class EnumItem
        {
            private FieldInfo _fieldInfo;
            private object _value;
            private string _description;
            public EnumItem(FieldInfo fieldInfo)
            {
                _fieldInfo = fieldInfo;
                this.Value = fieldInfo.Name;
                this.Description = fieldInfo.Name;
                //description
                DescriptionAttribute[] attributes;
                attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);
                // The first DescriptionAttribute found replaces the member name as the display
                // text.
                if (attributes != null && attributes.Length > 0) { this.Description = attributes[0].Description; }
            }
            public FieldInfo FieldInfo { get { return _fieldInfo; } }
            public object Value { get => _value; set => _value = value; }
            public string Description { get => _description; set => _description = value; }
            /// <summary>
            /// La description s'affichera dans les ComboBox et DataGrid qui gèrent le ToString()
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return Description;
            }
        }
        #endregion

        #region Gestion du type Enum (load, set Value)
        private System.Type _enumType = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// Need for designer support
        /// </summary>
        public EnumComboBoxGh()
        {
            // Runs after the base constructor has created the delete button, so the Mandatory
            // setter can hide it.
            Mandatory = true;
            InitializeComponent();
        }

        /// <summary>
        /// needed for designer support
        /// <param name="container"></param>
        /// </summary>
        public EnumComboBoxGh(System.ComponentModel.IContainer container)
        {
            Mandatory = true;
            container.Add(this);
            InitializeComponent();
        }

        public System.Type EnumType
        {
            get { return _enumType; }
            set
            {
                _enumType = value;
                resetProperties();
            }
        }

        /// <summary>
        /// Charger les items de la liste à partir du type d'énumération
        /// </summary>
        public override void resetProperties()
        {
            base.resetProperties(); //obligatoire

            // The list is rebuilt on every call and stays empty when no enum type can be resolved.
            this.Items.Clear();

            System.Type enumType = null;
            // A bound property takes precedence over EnumType; its declared type supplies the
            // members.
            if (this.BoundType != null && !string.IsNullOrEmpty(BoundProperty))
            {
                //boundcomponent
                // Throws if BoundType has no public property named BoundProperty.
                PropertyInfo info = BoundType.GetProperty(BoundProperty);
                enumType = info.PropertyType;
            }
            else { enumType = _enumType; }

            if (enumType == null || !enumType.IsEnum) return;
            //pour chaque item de l'enum
            FieldInfo fieldInfo;
            FieldInfo[] fieldInfos = enumType.GetFields();
            for (int i = 0; i < fieldInfos.Length; i++)
            {
                fieldInfo = fieldInfos[i];
                // Keeps the member fields, whose type is the enum itself, and skips the instance
                // field that holds the underlying integer, whose type derives from ValueType.
                if (fieldInfo.FieldType.BaseType == typeof(System.Enum))
                {
                    this.Items.Add(new EnumItem(fieldInfo));
                }
            }
        }

        public override object Value
        {
            get
            {
                if (base.Value != null)
                {
                    // GetValue(null) reads the static member field and gives the boxed enum value.
                    return ((EnumItem)base.Value).FieldInfo.GetValue(null);
                }
                return null;
            }
            set
            {
                // null ou une valeur hors de l'enum vide la sélection
                EnumItem item = null;
                // Items are matched by comparing each member value's text with
                // Convert.ToString(value), so either an enum value or its member name as a string
                // selects it. The loop keeps the last match. Null becomes an empty string, which
                // matches no member, so the selection is cleared.
                foreach (EnumItem i in this.Items)
                {
                    // le tostring de l'enum 
                    if (i.FieldInfo.GetValue(null).ToString() == Convert.ToString(value))
                    {
                        item = i;
                    }
                }
                base.Value = item;
            }
        }
        #endregion
    }
}
