/*
 * Edits one encryption key entry: a numeric ID, an alias, a key length of 10, 32 or 64 characters
 * chosen by radio buttons, and a hexadecimal key value. On construction it fills labels from the
 * AdminSetting language table, applies the configured fonts and proposes defaults: the first
 * unused ID and alias among the entries in EncryptList, and a random key from a cryptographic
 * generator. _characterLength follows the checked radio button and sets the key box MaxLength, the
 * random key size, paste filtering and AutoPad. InitValue loads an existing entry over these
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using BasicDataContainer;

namespace AdminSetPlugin
{
    /// <summary>
    /// description:this is to manager encrypt user control; 
    /// </summary>
    public partial class UCEncryptManage : UserControl
    {
        /// <summary>
        /// Fonts read from the application config in the constructor, replacing the designer fonts:
        /// bold for labels and radio buttons, regular for the group box and text boxes.
        /// </summary>
        private Font _titleFont;
        private Font _font;
        /// <summary>
        /// Required key length in characters. The Length setter and rdo_Click keep it equal to the
        /// checked radio button, and key generation, paste filtering and AutoPad all read it.
        /// </summary>
        private int _characterLength = 10;
        /// <summary>
        /// One generator shared by every instance; NextRandom draws all random values from it.
        /// </summary>
        private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        /// <summary>
        /// description:this is encrypt user control life cycle; 
        /// </summary>
        public UCEncryptManage()
        {
            // The language texts are applied after the designer has created the labels they are
            // written to.
            InitializeComponent();
            InitLanguage();

            //hexadecimal character length
            this.txtEncryptValue.MaxLength = this._characterLength;
            this._font = ClientConfig.AppConfig.GetInstance.BigFontRegular;
            this._titleFont = ClientConfig.AppConfig.GetInstance.BigFontBold;

            this.rdo10.Font = this._titleFont;
            this.rdo32.Font = this._titleFont;
            this.rdo64.Font = this._titleFont;
            this.lblEncryptAlias.Font   =  this._titleFont;
            this.lblEncryptID.Font      =  this._titleFont;
            this.lblEncryptValue.Font   =  this._titleFont;
            this.grpKeyLenth.Font       =  this._font;
            this.txtAlias.Font          =  this._font;
            this.txtEncryptID.Font      =  this._font;
            this.txtEncryptValue.Font   =  this._font;

            // Defaults are proposed last, once the controls and fonts exist; InitValue can replace
            // them afterwards.
            InitRandomValue();
        }
        /// <summary>
        /// description:this is EncryptGuid property; 
        /// </summary>
        public string EncryptGuid
        {
            // Not shown in any control. InitValue sets it from the loaded entry, and
            // InitRandomValue leaves it unchanged.
            get; set;
        }

        /// <summary>
        /// description:this is encrypt id property; 
        /// </summary>
        public string ID
        {
            // Returned as typed, without trimming. The ID box accepts only digits and backspace,
            // and its designer MaxLength is 3.
            get
            {
                return txtEncryptID.Text;
            }
            set
            {
                txtEncryptID.Text = value;
            }
        }

        /// <summary>
        /// description:this is encrypt alias property; 
        /// </summary>
        public string Alias
        {
            // Trimmed on read but stored as given on write.
            get { return txtAlias.Text.Trim(); }
            set{this.txtAlias.Text = value;}
        }

        /// <summary>
        /// description:this is encrypt value property; 
        /// </summary>
        public string EncryptValue
        {
            get { return txtEncryptValue.Text;}
            set { txtEncryptValue.Text = value; }
        }

        /// <summary>
        /// description:this is encrypt length property; 
        /// </summary>
        public string Length
        {
            // Maps the checked radio button to its length text. If none is checked, "10" is
            // returned, which matches the designer default.
            get
            {
                if (this.rdo10.Checked)
                {
                    return "10";
                }
                else if (this.rdo32.Checked)
                {
                    return "32";
                }
                else if (this.rdo64.Checked)
                {
                    return "64";
                }
                return "10";
            }
            set
            {
                switch (value)
                {
                    case "10":
                        this.rdo10.Checked = true;
                        break;
                    case "32":
                        this.rdo32.Checked = true;
                        break;
                    case "64":
                        this.rdo64.Checked = true;
                        break;
                    // Any other text, such as "16" or null, selects 10 characters.
                    default:
                        this.rdo10.Checked = true;
                        break;
                }
                // The getter is read back instead of parsing value, so an unknown input still
                // gives 10. MaxLength changes here, but the current key text is not padded or cut;
                // AutoPad does that.
                this._characterLength = int.Parse(this.Length.ToString());
                this.txtEncryptValue.MaxLength = this._characterLength;
            }
        }
        /// <summary>
        /// description:Get init id value; 
        /// </summary>
        private string GetInitID()
        {
            // Tries IDs upward from 1 and returns the first one that no entry in EncryptList uses.
            // If entries use 1, 2 and 4, it returns "3". The inner loop breaks on a match, so
            // exists tells whether the candidate is taken.
            bool exists = false;
            for (byte i = 1; i <= 255; i++)
            {
                foreach (IEncrypt encrypt in EncryptList.GetIntance.GetEncryptList().Values)
                {
                    if (encrypt.ID == i)
                    {
                        exists = true;
                        break;
                    }
                    else
                    {
                        exists = false;
                    }
                }
                if (!exists)
                {
                    return i.ToString();
                }
            }
            return null;
        }
        
        /// <summary>
        /// Builds aliases as the localized encryptIDInitial text followed by a number from 1 to
        /// 254. Returns the first alias no entry already uses, or null if all of them are taken.
        /// </summary>
        private string GetInitAlias()
        {
            // get default alias
            bool exists = false;
            for (byte i = 1; i < 255; i++)
            {
                foreach (IEncrypt encrypt in EncryptList.GetIntance.GetEncryptList().Values)
                {
                    // The comparison is exact and case-sensitive, so an alias that differs only in
                    // case does not count as taken.
                    if (encrypt.Alias == this.GetLanguageName("encryptIDInitial") + i)
                    {
                        exists = true;
                        break;
                    }
                    else
                    {
                        exists = false;
                    }
                }
                if (!exists)
                {
                    return this.GetLanguageName("encryptIDInitial") + i ;
                }
            }
            return null;
        }
        /// <summary>
        /// description:Get initial encrypt value; 
        /// </summary>
        private string GetInitEncryptVlaue()
        {
            // Appends one character per iteration until the key has _characterLength characters.
            StringBuilder initValue = new StringBuilder();
            int baseValue = 0;
            for (byte i = 0; i < this._characterLength; i++)
            {
                // NextRandom(22) gives 0 to 21, and values 10 to 16 are drawn again, leaving 0–9
                // and 17–21. Adding 48 turns these into '0'–'9' and 'A'–'E'; for example 17
                // becomes 'A' and 21 becomes 'E'. A generated key therefore never contains 'F'.
                baseValue = NextRandom(22);
                while (baseValue >= 10 && baseValue <= 16)
                {
                    baseValue = NextRandom(22);
                }
                initValue.Append((char)(baseValue + 48));
            }
            return initValue.ToString();
        }
        /// <summary>
        /// description:Get a random value from 0 to maxValue - 1; 
        /// </summary>
        private static int NextRandom(int maxValue)
        {
            // Reads four random bytes as an unsigned 32-bit number and takes the remainder, so
            // maxValue must be positive. For maxValue 22 the result lies between 0 and 21.
            byte[] buffer = new byte[4];
            random.GetBytes(buffer);
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
        }
        /// <summary>
        /// description:Get language name; 
        /// </summary>
        private string GetLanguageName(string key)
        {
            // Looks up key in the AdminSetting section of the plugin language table and calls
            // ToString on the result.
            return ClientConfig.AppConfig.GetInstance.GetPluginLanguage("AdminSetting", key).ToString();
        }
        /// <summary>
        ///  Sets the enable.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        public void SetEnable(bool enable)
        {
            // Switches every label, radio button, text box and the group box together.
            // InitRandomValue calls this with true, so a freshly proposed entry is editable.
            this.lblEncryptAlias.Enabled = enable;
            this.lblEncryptID.Enabled    = enable;
            this.lblEncryptValue.Enabled = enable;
            this.lblRuleName.Enabled     = enable;

            this.rdo10.Enabled = enable;
            this.rdo32.Enabled = enable;
            this.rdo64.Enabled = enable;
            
            this.txtAlias.Enabled        = enable;
            this.txtEncryptValue.Enabled = enable;
            this.txtEncryptID.Enabled    = enable;
            this.grpKeyLenth.Enabled     = enable;

        }
        /// <summary>
        /// description:this is init encrypt data; 
        /// </summary>
        public  void InitValue(IEncrypt encrypt)
        {
            // The key text is set before Length. The Length setter only changes MaxLength, so a
            // stored key appears exactly as loaded, without padding or cutting.
            this.txtEncryptID.Text    = encrypt.ID.ToString();
            this.txtEncryptValue.Text  = encrypt.KeyValue;
            this.txtAlias.Text        = encrypt.Alias;
            this.Length               = encrypt.Length.ToString();
            // Keeps the entry's Guid on the control, where EncryptGuid exposes it.
            this.EncryptGuid          = encrypt.Guid;
        }
        /// <summary>
        /// description:init random value; 
        /// </summary>
        public  void InitRandomValue()
        {
            // Length has to come first. It resets _characterLength to 10, and GetInitEncryptVlaue
            // uses that value for the key size.
            this.Length = "10";
            this.ID = this.GetInitID();
            this.Alias =  this.GetInitAlias();
            this.EncryptValue = this.GetInitEncryptVlaue();
            SetEnable(true);
        }
        /// <summary>
        /// description:init language; 
        /// </summary>
        public void InitLanguage()
        {
            this.lblEncryptID.Text = this.GetLanguageName("EncryptID");
            this.lblEncryptAlias.Text = this.GetLanguageName("EncryptAlias");
            this.lblEncryptValue.Text = this.GetLanguageName("EncryptKeyValue");
            this.grpKeyLenth.Text = GetLanguageName("CharacterLength");
            string strCharacters = this.GetLanguageName("EncryptCharacter");
            // Each radio text joins its fixed number with the localized word, for example "10 "
            // followed by that word.
            this.rdo10.Text = this.rdo10.Text = "10 " + strCharacters;
            this.rdo32.Text = this.rdo32.Text = "32 " + strCharacters;
            this.rdo64.Text = this.rdo64.Text = "64 " + strCharacters;
        }
        /// <summary>
        /// description:encrypt id key press；
        /// </summary>
        /// <param name="sender">No use</param>
        /// <param name="e">No Use</param>
        private void txtEncryptID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only '0' to '9' (48–57) and backspace (8) are let through, so with MaxLength 3 an ID
            // typed here has at most three digits.
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// description:encrypt value leave；
        /// </summary>
        /// <param name="sender">No use</param>
        /// <param name="e">No Use</param>
       private void txtEncryptValue_Leave(object sender, System.EventArgs e)
        {
            // Leaving the key box brings the value to the required length.
            this.AutoPad();
        }

        /// <summary>
        /// description：pad or cut the encrypt value to the character length；
        /// </summary>
        public void AutoPad()
        {
            // A short value is padded on the right with 'F', and a long one is cut to
            // _characterLength. At length 10, "12AB" becomes "12ABFFFFFF", and a 12-character
            // value loses its last two characters. The characters themselves are not checked.
            if (this.EncryptValue.Length < this._characterLength)
            {
                string tempAlphabet = this.EncryptValue;
                this.EncryptValue = tempAlphabet.PadRight(_characterLength, 'F');
            }
            else if (this.EncryptValue.Length > this._characterLength)
            {
                this.EncryptValue = this.EncryptValue.Remove(this._characterLength);  
            }  
        }

        /// <summary>
        /// description:this is encrypt value key press; 
        /// </summary>
        private void txtEncryptValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts '0'–'9', 'a'–'f', 'A'–'F', backspace (8) and Ctrl+C (3). Every other key,
            // including Ctrl+X, is rejected.
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || (e.KeyChar >= 97 && e.KeyChar <= 102) || (e.KeyChar >= 65 && e.KeyChar <= 70) || e.KeyChar == 8 || e.KeyChar == 3)
            {
                if (e.KeyChar >= 97 && e.KeyChar <= 102)
                {
                    // Lowercase hex digits are uppercased in place, so typed letters always end up
                    // uppercase.
                    e.KeyChar = char.ToUpper(e.KeyChar);
                }
                e.Handled = false;
            }
            else if (e.KeyChar == 22)
            {
                // Ctrl+V (22): the clipboard text is filtered by dispatchText and appended at the
                // end of the box, not at the caret. The whole text is then cut to
                // _characterLength, because dispatchText limits only the pasted part. Handled is
                // set so the key is not processed further.
                string text = Clipboard.GetText();
                this.txtEncryptValue.AppendText(dispatchText(text));
                if (this.txtEncryptValue.TextLength > this._characterLength)
                {
                    txtEncryptValue.Text = this.txtEncryptValue.Text.Substring(0, this._characterLength);
                }
                e.Handled = true;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// description:keep only hexadecimal characters of pasted text；
        /// </summary>
        private string dispatchText(string text)
        {
            // Keeps 0–9 and A–F, uppercases a–f, and drops everything else. It stops once
            // _characterLength characters are collected. At length 10, "12-ab-zz" gives "12AB",
            // and null or empty text gives an empty string.
            StringBuilder temp = new StringBuilder();
            if (!string.IsNullOrEmpty(text))
            {
                foreach (char chr in text)
                {
                    if (temp.Length >= this._characterLength)
                    {
                        return temp.ToString();
                    }   
                    else if ( chr>='a' && chr<='f')
                    {
                        temp.Append(char.ToUpper(chr));
                    }
                    else if ( chr>='0' && chr<='9' || chr>='A' && chr<='F')
                    {
                        temp.Append(chr);
                    } 
                }
            }
            return temp.ToString();
        }

        /// <summary>
        /// description:this is radio button click; 
        /// </summary>
        private void rdo_Click(object sender, EventArgs e)
        {
            // Click fires after the radio button becomes checked, so Length already reports the
            // new choice. Switching from 10 to 32 pads the current 10-character key with 22 'F's,
            // and switching down cuts it.
            this._characterLength = int.Parse(this.Length);
            this.txtEncryptValue.MaxLength = this._characterLength;
            this.AutoPad();
        }
    }
}
