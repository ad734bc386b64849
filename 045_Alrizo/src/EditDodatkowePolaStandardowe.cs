/*
 * A dialog for editing the standard extra fields of one persistent object. The constructor loads
 * the field descriptions for the object's type from DodatkowePolaStandardoweSerwis and then builds
 * one editor per visible field inside the nested layout group. saveButton_Click walks the same
 * description array in the same order and finds each editor again by the name given to it at build
 * time. It then writes the values back to the object, saves the object and asks the service to
 * synchronize it. Build and save must therefore agree on the Pokazuj filter, on the field type and
 * on the editor name for every field.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using Alrizo.Baza;
using Alrizo.Baza.Alrizo2.Modele.DodatkowePolaStandardowe;
using Alrizo.Baza.Alrizo2.Serwisy;
using Alrizo.Baza.Progs;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Baza.Tabele.Operacje;
using System;
using System.Drawing;
using System.Linq;

namespace Alrizo
{
	public class EditDodatkowePolaStandardowe : XtraForm
	{
		private readonly DevExpress.Xpo.Session _session;

		/// <summary>
		/// Filled once in the constructor and read by both InicjalizujKontrolki and
		/// saveButton_Click, so both walk the fields in the same order.
		/// </summary>
		private readonly DodatkowePoleStandardowe[] _dodatkowePola;

		private readonly Type _typObiektu;

		private readonly Type[] _akceptowalneTypyObiektow;

		private readonly DodatkowePolaStandardoweSerwis _dodatkowePolaSerwis;

		private RozszerzonyMyXPObject edytowanyObiekt;

		private System.ComponentModel.IContainer components;

		private LayoutControl kontenerKontrolek;

		private LayoutControlGroup Root;

		private SimpleButton saveButton;

		private SimpleButton anulujButton;

		private LayoutControlItem layoutControlItem2;

		private LayoutControlItem layoutControlItem3;

		private LayoutControl layoutControl1;

		private LayoutControlGroup kontenerPolDodatkowych;

		private LayoutControlItem layoutControlItem4;

		private LabelControl labelControl1;

		private LayoutControlItem layoutControlItem1;

		/// <summary>
		/// Maps the object type to a Polish noun in the genitive case, for example XpoTowary gives
		/// "towaru". Any type outside its six cases throws InvalidOperationException.
		/// </summary>
		private string displayTypeName
		{
			get
			{
				if (_typObiektu == typeof(XpoZlecenia))
				{
					return "zlecenia";
				}
				if (_typObiektu == typeof(XpoSkladniki))
				{
					return "składnika";
				}
				if (_typObiektu == typeof(Pracownik))
				{
					return "pracownika";
				}
				if (_typObiektu == typeof(XpoWarianty))
				{
					return "wariantu";
				}
				if (_typObiektu == typeof(XpoTowary))
				{
					return "towaru";
				}
				if (_typObiektu == typeof(XpoRaporty))
				{
					return "raportu";
				}
				throw new InvalidOperationException("To okno otrzymało nieobsługiwany typ obiektu.");
			}
		}

		/// <summary>
		/// The field descriptions are fetched before the type check, so they are read even for a
		/// type the form then rejects.
		/// </summary>
		public EditDodatkowePolaStandardowe(Type typObiektu, RozszerzonyMyXPObject obiekt)
		{
			_typObiektu = typObiektu;
			edytowanyObiekt = obiekt;
			_session = obiekt.Session;
			_dodatkowePolaSerwis = new DodatkowePolaStandardoweSerwis((TowaryMagazynoweSerwis)null);
			_dodatkowePola = _dodatkowePolaSerwis.PobierzOpisyPolStandardowychDlaTypu(typObiektu, _session).ToArray();
			_akceptowalneTypyObiektow = new Type[4]
			{
				typeof(XpoZlecenia),
				typeof(XpoTowary),
				typeof(OperacjaWariantu),
				typeof(XpoOperacje)
			};
			// Only XpoZlecenia, XpoTowary, OperacjaWariantu and XpoOperacje pass this check. Any
			// other type shows a warning and returns before InitializeComponent, so the form has
			// no controls.
			if (!_akceptowalneTypyObiektow.Contains(typObiektu))
			{
				AppTools.MyMsgBox.Uwaga("Okno otrzymało nieobsługiwany typ obiektu");
				return;
			}
			// Memo editors built for plain text fields are limited to 100 characters.
			int? maxLengthPolTekstowych = 100;
			InitializeComponent();
			// Runs after InitializeComponent, which sets AutoScaleMode to Font, so Dpi scaling
			// takes effect.
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			InicjalizujLabel();
			InicjalizujKontrolki(maxLengthPolTekstowych);
		}

		private void InicjalizujLabel()
		{
			labelControl1.Text = "Dodatkowe pola :";
		}

		/// <summary>
		/// Every editor's Name is a prefix plus NazwaPola, because saveButton_Click finds editors
		/// by that name. Changing a prefix here without changing it there breaks saving.
		/// </summary>
		private void InicjalizujKontrolki(int? maxLengthPolTekstowych = null)
		{
			for (int i = 0; i < _dodatkowePola.Length; i++)
			{
				DodatkowePoleStandardowe dodatkowePoleStandardowe = _dodatkowePola[i];
				// Hidden fields get no editor, and the save loop skips them the same way.
				if (!dodatkowePoleStandardowe.Pokazuj)
				{
					continue;
				}
				LayoutControlItem layoutControlItem = new LayoutControlItem();
				layoutControlItem.Text = dodatkowePoleStandardowe.WyswietlanaNazwa;
				layoutControlItem.Name = string.Format("layoutControlDla_{0}", dodatkowePoleStandardowe.NazwaPola);
				TypDodatkowegoPolaStandardowego typ = dodatkowePoleStandardowe.Typ;
				switch (typ)
				{
				case TypDodatkowegoPolaStandardowego.Tekstowe:
					// A text field with dictionary values becomes a combo box.
					// ZezwalajNaWyborWieluWartosci decides between multi-select and single-select,
					// and null counts as single-select. A text field without dictionary values
					// becomes a memo.
					if (dodatkowePoleStandardowe.WartosciSlownikowe.Count > 0)
					{
						object[] wartosciSlownikowe = dodatkowePoleStandardowe.WartosciSlownikowe.ToArray();
						string wartoscPola = edytowanyObiekt.PobierzWartoscPola<string>(dodatkowePoleStandardowe.NazwaPola);
						bool? zezwalajNaWyborWieluWartosci = dodatkowePoleStandardowe.ZezwalajNaWyborWieluWartosci;
						if (zezwalajNaWyborWieluWartosci.HasValue)
						{
							zezwalajNaWyborWieluWartosci = dodatkowePoleStandardowe.ZezwalajNaWyborWieluWartosci;
							if (zezwalajNaWyborWieluWartosci.Value)
							{
								CheckedComboBoxEdit checkedComboBoxEdit = new CheckedComboBoxEdit
								{
									Name = string.Format("dictionaryCheckedComboBoxDla_{0}", dodatkowePoleStandardowe.NazwaPola)
								};
								// The multi-select value is kept as one string, with the chosen
								// items separated by ';'. SetEditValue checks the items listed in
								// the stored string.
								checkedComboBoxEdit.Properties.SeparatorChar = ';';
								foreach (object value in wartosciSlownikowe)
								{
									checkedComboBoxEdit.Properties.Items.Add(value.ToString());
								}
								checkedComboBoxEdit.SetEditValue(wartoscPola);
								layoutControlItem.Control = checkedComboBoxEdit;
								// Leaves the switch so the shared layout steps below still run for
								// the checked combo.
								break;
							}
						}
						ComboBoxEdit comboBoxEdit = new ComboBoxEdit
						{
							Name = string.Format("dictionaryComboBoxDla_{0}", dodatkowePoleStandardowe.NazwaPola)
						};
						foreach (object item in wartosciSlownikowe)
						{
							comboBoxEdit.Properties.Items.Add(item.ToString());
						}
						comboBoxEdit.Text = wartoscPola;
						layoutControlItem.Control = comboBoxEdit;
					}
					else
					{
						MemoEdit memoEdit = new MemoEdit
						{
							Name = string.Format("memoEditDla_{0}", dodatkowePoleStandardowe.NazwaPola)
						};
						if (maxLengthPolTekstowych.HasValue)
						{
							memoEdit.Properties.MaxLength = maxLengthPolTekstowych.Value;
						}
						layoutControlItem.Control = memoEdit;
						string wartoscPola = edytowanyObiekt.PobierzWartoscPola<string>(dodatkowePoleStandardowe.NazwaPola);
						memoEdit.Text = wartoscPola;
					}
					break;
				case TypDodatkowegoPolaStandardowego.Logiczne:
				{
					CheckEdit checkEdit = new CheckEdit
					{
						Name = string.Format("booleanComboBoxDla_{0}", dodatkowePoleStandardowe.NazwaPola)
					};
					checkEdit.Text = "";
					bool @checked = edytowanyObiekt.PobierzWartoscPola<bool>(dodatkowePoleStandardowe.NazwaPola);
					checkEdit.Checked = @checked;
					layoutControlItem.Control = checkEdit;
					break;
				}
				// Integer and decimal fields both use a SpinEdit with the same "spinEditDla_"
				// prefix. Only the field type tells them apart when saving.
				case TypDodatkowegoPolaStandardowego.Calkowite:
				{
					SpinEdit spinEdit = new SpinEdit
					{
						Name = string.Format("spinEditDla_{0}", dodatkowePoleStandardowe.NazwaPola)
					};
					int wartoscPola = edytowanyObiekt.PobierzWartoscPola<int>(dodatkowePoleStandardowe.NazwaPola);
					spinEdit.Value = wartoscPola;
					layoutControlItem.Control = spinEdit;
					break;
				}
				case TypDodatkowegoPolaStandardowego.Liczbowe:
				{
					SpinEdit spinEdit = new SpinEdit
					{
						Name = string.Format("spinEditDla_{0}", dodatkowePoleStandardowe.NazwaPola)
					};
					decimal wartoscPola = edytowanyObiekt.PobierzWartoscPola<decimal>(dodatkowePoleStandardowe.NazwaPola);
					spinEdit.Value = wartoscPola;
					layoutControlItem.Control = spinEdit;
					layoutControlItem.TextVisible = true;
					break;
				}
				}
				// Captions sit above the editors, and TextVisible is set again after the item is
				// added to the group.
				layoutControlItem.TextLocation = DevExpress.Utils.Locations.Top;
				kontenerPolDodatkowych.AddItem(layoutControlItem);
				layoutControlItem.TextVisible = true;
			}
		}

		/// <summary>
		/// Reads every visible field's editor and writes its value to the object with
		/// UstawWartoscPola, using the type the field was built with.
		/// </summary>
		private void saveButton_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < _dodatkowePola.Length; i++)
			{
				DodatkowePoleStandardowe dodatkowePoleStandardowe = _dodatkowePola[i];
				if (!dodatkowePoleStandardowe.Pokazuj)
				{
					continue;
				}
				TypDodatkowegoPolaStandardowego typ = _dodatkowePola[i].Typ;
				// Integer fields skip this block and are handled after it, at the end of the loop
				// body.
				if (typ != TypDodatkowegoPolaStandardowego.Calkowite)
				{
					if (typ == TypDodatkowegoPolaStandardowego.Liczbowe)
					{
						SpinEdit spinEdit2 = kontenerKontrolek.Controls.Find(string.Format("spinEditDla_{0}", _dodatkowePola[i].NazwaPola), searchAllChildren: true).FirstOrDefault() as SpinEdit;
						edytowanyObiekt.UstawWartoscPola<decimal>(dodatkowePoleStandardowe.NazwaPola, spinEdit2.Value);
						continue;
					}
					if (typ == TypDodatkowegoPolaStandardowego.Logiczne)
					{
						CheckEdit checkEdit = kontenerKontrolek.Controls.Find(string.Format("booleanComboBoxDla_{0}", _dodatkowePola[i].NazwaPola), searchAllChildren: true).FirstOrDefault() as CheckEdit;
						edytowanyObiekt.UstawWartoscPola<bool>(dodatkowePoleStandardowe.NazwaPola, checkEdit.Checked);
						continue;
					}
					// A field type not covered here is not written.
					if (typ != TypDodatkowegoPolaStandardowego.Tekstowe)
					{
						continue;
					}
					// Repeats the build-time rule, so the lookup targets the same kind of editor
					// that was created for this field.
					if (dodatkowePoleStandardowe.WartosciSlownikowe.Count > 0)
					{
						if (dodatkowePoleStandardowe.ZezwalajNaWyborWieluWartosci.HasValue && dodatkowePoleStandardowe.ZezwalajNaWyborWieluWartosci.Value)
						{
							CheckedComboBoxEdit checkedComboBoxEdit = kontenerKontrolek.Controls.Find(string.Format("dictionaryCheckedComboBoxDla_{0}", _dodatkowePola[i].NazwaPola), searchAllChildren: true).FirstOrDefault() as CheckedComboBoxEdit;
							edytowanyObiekt.UstawWartoscPola<string>(dodatkowePoleStandardowe.NazwaPola, checkedComboBoxEdit.Text);
						}
						else
						{
							ComboBoxEdit comboBoxEdit = kontenerKontrolek.Controls.Find(string.Format("dictionaryComboBoxDla_{0}", _dodatkowePola[i].NazwaPola), searchAllChildren: true).FirstOrDefault() as ComboBoxEdit;
							edytowanyObiekt.UstawWartoscPola<string>(dodatkowePoleStandardowe.NazwaPola, comboBoxEdit.Text);
						}
					}
					else
					{
						MemoEdit memoEdit = kontenerKontrolek.Controls.Find(string.Format("memoEditDla_{0}", _dodatkowePola[i].NazwaPola), searchAllChildren: true).FirstOrDefault() as MemoEdit;
						edytowanyObiekt.UstawWartoscPola<string>(dodatkowePoleStandardowe.NazwaPola, memoEdit.Text);
					}
					continue;
				}
				// The decimal spin value is cast to int, which cuts off the fraction toward zero.
				// For example, 3.7 is stored as 3 and -3.7 as -3.
				SpinEdit spinEdit = kontenerKontrolek.Controls.Find(string.Format("spinEditDla_{0}", _dodatkowePola[i].NazwaPola), searchAllChildren: true).FirstOrDefault() as SpinEdit;
				edytowanyObiekt.UstawWartoscPola<int>(dodatkowePoleStandardowe.NazwaPola, (int)spinEdit.Value);
			}
			// The flag is cleared before Save so it is stored with the new values.
			// SynchrozniujZMagazynem then runs on the object after it has been saved.
			edytowanyObiekt.PolaWlasneZsynchronizowane = false;
			edytowanyObiekt.Save();
			_dodatkowePolaSerwis.SynchrozniujZMagazynem(edytowanyObiekt);
			Close();
		}

		private void anulujButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Sets the form height to the layout container's height plus 100 pixels.
		/// </summary>
		private void EditDodatkowePolaStandardowe_Load(object sender, EventArgs e)
		{
			base.Height = kontenerKontrolek.Height + 100;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the fixed frame: a label on top, the nested layoutControl1 with root group
		/// kontenerPolDodatkowych holding the generated fields, and the Zapisz and Anuluj buttons
		/// at the bottom. The buttons carry DialogResult OK and Cancel, and their Click handlers
		/// close the form.
		/// </summary>
		private void InitializeComponent()
		{
			kontenerKontrolek = new LayoutControl();
			labelControl1 = new LabelControl();
			layoutControl1 = new LayoutControl();
			kontenerPolDodatkowych = new LayoutControlGroup();
			anulujButton = new SimpleButton();
			saveButton = new SimpleButton();
			Root = new LayoutControlGroup();
			layoutControlItem2 = new LayoutControlItem();
			layoutControlItem3 = new LayoutControlItem();
			layoutControlItem4 = new LayoutControlItem();
			layoutControlItem1 = new LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)kontenerKontrolek).BeginInit();
			kontenerKontrolek.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
			((System.ComponentModel.ISupportInitialize)kontenerPolDodatkowych).BeginInit();
			((System.ComponentModel.ISupportInitialize)Root).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
			SuspendLayout();
			kontenerKontrolek.Controls.Add(labelControl1);
			kontenerKontrolek.Controls.Add(layoutControl1);
			kontenerKontrolek.Controls.Add(anulujButton);
			kontenerKontrolek.Controls.Add(saveButton);
			kontenerKontrolek.Dock = System.Windows.Forms.DockStyle.Fill;
			kontenerKontrolek.Location = new Point(0, 0);
			kontenerKontrolek.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			kontenerKontrolek.Name = "kontenerKontrolek";
			kontenerKontrolek.Root = Root;
			kontenerKontrolek.Size = new Size(447, 392);
			kontenerKontrolek.TabIndex = 0;
			kontenerKontrolek.Text = "layoutControl1";
			labelControl1.Location = new Point(18, 18);
			labelControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new Size(94, 19);
			labelControl1.StyleController = kontenerKontrolek;
			labelControl1.TabIndex = 8;
			labelControl1.Text = "labelControl1";
			layoutControl1.Location = new Point(18, 43);
			layoutControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(941, 0, 975, 600);
			layoutControl1.Root = kontenerPolDodatkowych;
			layoutControl1.Size = new Size(411, 293);
			layoutControl1.TabIndex = 7;
			layoutControl1.Text = "layoutControl1";
			kontenerPolDodatkowych.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			kontenerPolDodatkowych.GroupBordersVisible = false;
			kontenerPolDodatkowych.Name = "Root";
			kontenerPolDodatkowych.Size = new Size(411, 293);
			kontenerPolDodatkowych.TextVisible = false;
			anulujButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			anulujButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			anulujButton.Location = new Point(226, 342);
			anulujButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			anulujButton.Name = "anulujButton";
			anulujButton.Size = new Size(203, 32);
			anulujButton.StyleController = kontenerKontrolek;
			anulujButton.TabIndex = 6;
			anulujButton.Text = "Anuluj";
			anulujButton.Click += anulujButton_Click;
			saveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			saveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			saveButton.Location = new Point(18, 342);
			saveButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			saveButton.Name = "saveButton";
			saveButton.Size = new Size(202, 32);
			saveButton.StyleController = kontenerKontrolek;
			saveButton.TabIndex = 5;
			saveButton.Text = "Zapisz";
			saveButton.Click += saveButton_Click;
			Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			Root.GroupBordersVisible = false;
			Root.Items.AddRange(new BaseLayoutItem[] { layoutControlItem2, layoutControlItem3, layoutControlItem4, layoutControlItem1 });
			Root.Name = "Root";
			Root.Size = new Size(447, 392);
			Root.TextVisible = false;
			layoutControlItem2.Control = saveButton;
			layoutControlItem2.Location = new Point(0, 324);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new Size(208, 38);
			layoutControlItem2.TextSize = new Size(0, 0);
			layoutControlItem2.TextVisible = false;
			layoutControlItem3.Control = anulujButton;
			layoutControlItem3.Location = new Point(208, 324);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Size = new Size(209, 38);
			layoutControlItem3.TextSize = new Size(0, 0);
			layoutControlItem3.TextVisible = false;
			layoutControlItem4.Control = layoutControl1;
			layoutControlItem4.Location = new Point(0, 25);
			layoutControlItem4.Name = "layoutControlItem4";
			layoutControlItem4.Size = new Size(417, 299);
			layoutControlItem4.TextSize = new Size(0, 0);
			layoutControlItem4.TextVisible = false;
			layoutControlItem1.Control = labelControl1;
			layoutControlItem1.Location = new Point(0, 0);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new Size(417, 25);
			layoutControlItem1.TextSize = new Size(0, 0);
			layoutControlItem1.TextVisible = false;
			base.AutoScaleDimensions = new SizeF(9f, 19f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new Size(447, 392);
			base.Controls.Add(kontenerKontrolek);
			base.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			base.Name = "EditDodatkowePolaStandardowe";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Pola standardowe";
			Load += EditDodatkowePolaStandardowe_Load;
			((System.ComponentModel.ISupportInitialize)kontenerKontrolek).EndInit();
			kontenerKontrolek.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
			((System.ComponentModel.ISupportInitialize)kontenerPolDodatkowych).EndInit();
			((System.ComponentModel.ISupportInitialize)Root).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
			ResumeLayout(false);
		}
	}
}
