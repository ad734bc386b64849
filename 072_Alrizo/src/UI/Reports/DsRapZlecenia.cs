using System;
using System.Data;

namespace Alrizo.UI.Reports
{
    /// <summary>
    /// Typed data set of the order printouts (work cards, order card): orders, their operations, components,
    /// the materials of each operation and the custom fields of components and of the order's product.
    /// Child rows point at their parent through the Id columns; the relations carry no constraints.
    /// Text columns start empty, so the print code can append to them.
    /// </summary>
    public partial class DsRapZlecenia : DataSet
    {
        private ZleceniaDataTable tableZlecenia;
        private OperacjeDataTable tableOperacje;
        private SkladnikiDataTable tableSkladniki;
        private SkladnikiOperacjiDataTable tableSkladnikiOperacji;
        private PolaWlasneDataTable tablePolaWlasne;
        private PolaWlasneProduktuZleceniaDataTable tablePolaWlasneProduktuZlecenia;

        public DsRapZlecenia()
        {
            DataSetName = "DsRapZlecenia";
            tableZlecenia = new ZleceniaDataTable();
            Tables.Add(tableZlecenia);
            tableOperacje = new OperacjeDataTable();
            Tables.Add(tableOperacje);
            tableSkladniki = new SkladnikiDataTable();
            Tables.Add(tableSkladniki);
            tableSkladnikiOperacji = new SkladnikiOperacjiDataTable();
            Tables.Add(tableSkladnikiOperacji);
            tablePolaWlasne = new PolaWlasneDataTable();
            Tables.Add(tablePolaWlasne);
            tablePolaWlasneProduktuZlecenia = new PolaWlasneProduktuZleceniaDataTable();
            Tables.Add(tablePolaWlasneProduktuZlecenia);
            Relations.Add(new DataRelation("Zlecenia_Operacje", tableZlecenia.IdColumn, tableOperacje.IdColumn, false));
            Relations.Add(new DataRelation("Skladniki_Zlecenia", tableZlecenia.IdColumn, tableSkladniki.IdColumn, false));
            Relations.Add(new DataRelation("Operacje_SkladnikiOperacji", tableOperacje.IdOperacjiColumn, tableSkladnikiOperacji.IdOperacjiColumn, false));
            Relations.Add(new DataRelation("Skladniki_PolaWlasne", tableSkladniki.IdSkladnikaColumn, tablePolaWlasne.IdSkladnikaColumn, false));
            Relations.Add(new DataRelation("Zlecenia_PolaWlasneProduktuZlecenia", tableZlecenia.IdColumn, tablePolaWlasneProduktuZlecenia.IdZleceniaColumn, false));
        }

        public ZleceniaDataTable Zlecenia { get { return tableZlecenia; } }
        public OperacjeDataTable Operacje { get { return tableOperacje; } }
        public SkladnikiDataTable Skladniki { get { return tableSkladniki; } }
        public SkladnikiOperacjiDataTable SkladnikiOperacji { get { return tableSkladnikiOperacji; } }
        public PolaWlasneDataTable PolaWlasne { get { return tablePolaWlasne; } }
        public PolaWlasneProduktuZleceniaDataTable PolaWlasneProduktuZlecenia { get { return tablePolaWlasneProduktuZlecenia; } }

        public partial class ZleceniaDataTable : DataTable
        {
            private readonly DataColumn columnId;
            private readonly DataColumn columnNazwa;
            private readonly DataColumn columnWykonawca;
            private readonly DataColumn columnIlosc;
            private readonly DataColumn columnIloscGlowna;
            private readonly DataColumn columnNumer;
            private readonly DataColumn columnKodKresk;
            private readonly DataColumn columnKodProduktu;
            private readonly DataColumn columnNazwaProduktu;
            private readonly DataColumn columnNazwaWariantu;
            private readonly DataColumn columnNumerZamowienia;
            private readonly DataColumn columnNumerZamowieniaOryginalny;
            private readonly DataColumn columnOperator;
            private readonly DataColumn columnOpis;
            private readonly DataColumn columnProdukt;
            private readonly DataColumn columnRysunek;
            private readonly DataColumn columnStatus;
            private readonly DataColumn columnUwagi;
            private readonly DataColumn columnUwagi1;
            private readonly DataColumn columnUwagiDoProduktu;
            private readonly DataColumn columnWydzial;
            private readonly DataColumn columnWydzialNazwa;
            private readonly DataColumn columnWyrob;
            private readonly DataColumn columnData;
            private readonly DataColumn columnDataZak;
            private readonly DataColumn columnDodatkowePole1;
            private readonly DataColumn columnZamowienieCechy;
            private readonly DataColumn columnZamowienieMagazyn;
            private readonly DataColumn columnZlecGlKontrahent;
            private readonly DataColumn columnZlecGlProdukt;

            public ZleceniaDataTable()
            {
                TableName = "Zlecenia";
                columnId = new DataColumn("Id", typeof(int));
                Columns.Add(columnId);
                columnNazwa = new DataColumn("Nazwa", typeof(string));
                columnNazwa.DefaultValue = string.Empty;
                Columns.Add(columnNazwa);
                columnWykonawca = new DataColumn("Wykonawca", typeof(string));
                columnWykonawca.DefaultValue = string.Empty;
                Columns.Add(columnWykonawca);
                columnIlosc = new DataColumn("Ilosc", typeof(decimal));
                Columns.Add(columnIlosc);
                columnIloscGlowna = new DataColumn("IloscGlowna", typeof(decimal));
                Columns.Add(columnIloscGlowna);
                columnNumer = new DataColumn("Numer", typeof(string));
                columnNumer.DefaultValue = string.Empty;
                Columns.Add(columnNumer);
                columnKodKresk = new DataColumn("KodKresk", typeof(string));
                columnKodKresk.DefaultValue = string.Empty;
                Columns.Add(columnKodKresk);
                columnKodProduktu = new DataColumn("KodProduktu", typeof(string));
                columnKodProduktu.DefaultValue = string.Empty;
                Columns.Add(columnKodProduktu);
                columnNazwaProduktu = new DataColumn("NazwaProduktu", typeof(string));
                columnNazwaProduktu.DefaultValue = string.Empty;
                Columns.Add(columnNazwaProduktu);
                columnNazwaWariantu = new DataColumn("NazwaWariantu", typeof(string));
                columnNazwaWariantu.DefaultValue = string.Empty;
                Columns.Add(columnNazwaWariantu);
                columnNumerZamowienia = new DataColumn("NumerZamowienia", typeof(string));
                columnNumerZamowienia.DefaultValue = string.Empty;
                Columns.Add(columnNumerZamowienia);
                columnNumerZamowieniaOryginalny = new DataColumn("NumerZamowieniaOryginalny", typeof(string));
                columnNumerZamowieniaOryginalny.DefaultValue = string.Empty;
                Columns.Add(columnNumerZamowieniaOryginalny);
                columnOperator = new DataColumn("Operator", typeof(string));
                columnOperator.DefaultValue = string.Empty;
                Columns.Add(columnOperator);
                columnOpis = new DataColumn("Opis", typeof(string));
                columnOpis.DefaultValue = string.Empty;
                Columns.Add(columnOpis);
                columnProdukt = new DataColumn("Produkt", typeof(string));
                columnProdukt.DefaultValue = string.Empty;
                Columns.Add(columnProdukt);
                columnRysunek = new DataColumn("Rysunek", typeof(string));
                columnRysunek.DefaultValue = string.Empty;
                Columns.Add(columnRysunek);
                columnStatus = new DataColumn("Status", typeof(string));
                columnStatus.DefaultValue = string.Empty;
                Columns.Add(columnStatus);
                columnUwagi = new DataColumn("Uwagi", typeof(string));
                columnUwagi.DefaultValue = string.Empty;
                Columns.Add(columnUwagi);
                columnUwagi1 = new DataColumn("Uwagi1", typeof(string));
                columnUwagi1.DefaultValue = string.Empty;
                Columns.Add(columnUwagi1);
                columnUwagiDoProduktu = new DataColumn("UwagiDoProduktu", typeof(string));
                columnUwagiDoProduktu.DefaultValue = string.Empty;
                Columns.Add(columnUwagiDoProduktu);
                columnWydzial = new DataColumn("Wydzial", typeof(string));
                columnWydzial.DefaultValue = string.Empty;
                Columns.Add(columnWydzial);
                columnWydzialNazwa = new DataColumn("WydzialNazwa", typeof(string));
                columnWydzialNazwa.DefaultValue = string.Empty;
                Columns.Add(columnWydzialNazwa);
                columnWyrob = new DataColumn("Wyrob", typeof(string));
                columnWyrob.DefaultValue = string.Empty;
                Columns.Add(columnWyrob);
                columnData = new DataColumn("Data", typeof(string));
                columnData.DefaultValue = string.Empty;
                Columns.Add(columnData);
                columnDataZak = new DataColumn("DataZak", typeof(string));
                columnDataZak.DefaultValue = string.Empty;
                Columns.Add(columnDataZak);
                columnDodatkowePole1 = new DataColumn("DodatkowePole1", typeof(string));
                columnDodatkowePole1.DefaultValue = string.Empty;
                Columns.Add(columnDodatkowePole1);
                columnZamowienieCechy = new DataColumn("ZamowienieCechy", typeof(string));
                columnZamowienieCechy.DefaultValue = string.Empty;
                Columns.Add(columnZamowienieCechy);
                columnZamowienieMagazyn = new DataColumn("ZamowienieMagazyn", typeof(string));
                columnZamowienieMagazyn.DefaultValue = string.Empty;
                Columns.Add(columnZamowienieMagazyn);
                columnZlecGlKontrahent = new DataColumn("ZlecGlKontrahent", typeof(string));
                columnZlecGlKontrahent.DefaultValue = string.Empty;
                Columns.Add(columnZlecGlKontrahent);
                columnZlecGlProdukt = new DataColumn("ZlecGlProdukt", typeof(string));
                columnZlecGlProdukt.DefaultValue = string.Empty;
                Columns.Add(columnZlecGlProdukt);
            }

            public DataColumn IdColumn { get { return columnId; } }
            public DataColumn NazwaColumn { get { return columnNazwa; } }
            public DataColumn WykonawcaColumn { get { return columnWykonawca; } }
            public DataColumn IloscColumn { get { return columnIlosc; } }
            public DataColumn IloscGlownaColumn { get { return columnIloscGlowna; } }
            public DataColumn NumerColumn { get { return columnNumer; } }
            public DataColumn KodKreskColumn { get { return columnKodKresk; } }
            public DataColumn KodProduktuColumn { get { return columnKodProduktu; } }
            public DataColumn NazwaProduktuColumn { get { return columnNazwaProduktu; } }
            public DataColumn NazwaWariantuColumn { get { return columnNazwaWariantu; } }
            public DataColumn NumerZamowieniaColumn { get { return columnNumerZamowienia; } }
            public DataColumn NumerZamowieniaOryginalnyColumn { get { return columnNumerZamowieniaOryginalny; } }
            public DataColumn OperatorColumn { get { return columnOperator; } }
            public DataColumn OpisColumn { get { return columnOpis; } }
            public DataColumn ProduktColumn { get { return columnProdukt; } }
            public DataColumn RysunekColumn { get { return columnRysunek; } }
            public DataColumn StatusColumn { get { return columnStatus; } }
            public DataColumn UwagiColumn { get { return columnUwagi; } }
            public DataColumn Uwagi1Column { get { return columnUwagi1; } }
            public DataColumn UwagiDoProduktuColumn { get { return columnUwagiDoProduktu; } }
            public DataColumn WydzialColumn { get { return columnWydzial; } }
            public DataColumn WydzialNazwaColumn { get { return columnWydzialNazwa; } }
            public DataColumn WyrobColumn { get { return columnWyrob; } }
            public DataColumn DataColumn { get { return columnData; } }
            public DataColumn DataZakColumn { get { return columnDataZak; } }
            public DataColumn DodatkowePole1Column { get { return columnDodatkowePole1; } }
            public DataColumn ZamowienieCechyColumn { get { return columnZamowienieCechy; } }
            public DataColumn ZamowienieMagazynColumn { get { return columnZamowienieMagazyn; } }
            public DataColumn ZlecGlKontrahentColumn { get { return columnZlecGlKontrahent; } }
            public DataColumn ZlecGlProduktColumn { get { return columnZlecGlProdukt; } }

            public ZleceniaRow NewZleceniaRow() { return (ZleceniaRow)NewRow(); }

            public void AddZleceniaRow(ZleceniaRow row) { Rows.Add(row); }

            protected override DataTable CreateInstance() { return new ZleceniaDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ZleceniaRow(builder); }

            protected override Type GetRowType() { return typeof(ZleceniaRow); }
        }

        public partial class ZleceniaRow : DataRow
        {
            private readonly ZleceniaDataTable tableZlecenia;

            internal ZleceniaRow(DataRowBuilder rb) : base(rb) { tableZlecenia = (ZleceniaDataTable)Table; }

            public int Id
            {
                get
                {
                    if (IsNull(tableZlecenia.IdColumn))
                        throw new StrongTypingException("The value for column 'Id' in table 'Zlecenia' is DBNull.", null);
                    return (int)this[tableZlecenia.IdColumn];
                }
                set { this[tableZlecenia.IdColumn] = value; }
            }

            public string Nazwa
            {
                get
                {
                    if (IsNull(tableZlecenia.NazwaColumn))
                        throw new StrongTypingException("The value for column 'Nazwa' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.NazwaColumn];
                }
                set { this[tableZlecenia.NazwaColumn] = value; }
            }

            public string Wykonawca
            {
                get
                {
                    if (IsNull(tableZlecenia.WykonawcaColumn))
                        throw new StrongTypingException("The value for column 'Wykonawca' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.WykonawcaColumn];
                }
                set { this[tableZlecenia.WykonawcaColumn] = value; }
            }

            public decimal Ilosc
            {
                get
                {
                    if (IsNull(tableZlecenia.IloscColumn))
                        throw new StrongTypingException("The value for column 'Ilosc' in table 'Zlecenia' is DBNull.", null);
                    return (decimal)this[tableZlecenia.IloscColumn];
                }
                set { this[tableZlecenia.IloscColumn] = value; }
            }

            public decimal IloscGlowna
            {
                get
                {
                    if (IsNull(tableZlecenia.IloscGlownaColumn))
                        throw new StrongTypingException("The value for column 'IloscGlowna' in table 'Zlecenia' is DBNull.", null);
                    return (decimal)this[tableZlecenia.IloscGlownaColumn];
                }
                set { this[tableZlecenia.IloscGlownaColumn] = value; }
            }

            public string Numer
            {
                get
                {
                    if (IsNull(tableZlecenia.NumerColumn))
                        throw new StrongTypingException("The value for column 'Numer' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.NumerColumn];
                }
                set { this[tableZlecenia.NumerColumn] = value; }
            }

            public string KodKresk
            {
                get
                {
                    if (IsNull(tableZlecenia.KodKreskColumn))
                        throw new StrongTypingException("The value for column 'KodKresk' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.KodKreskColumn];
                }
                set { this[tableZlecenia.KodKreskColumn] = value; }
            }

            public string KodProduktu
            {
                get
                {
                    if (IsNull(tableZlecenia.KodProduktuColumn))
                        throw new StrongTypingException("The value for column 'KodProduktu' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.KodProduktuColumn];
                }
                set { this[tableZlecenia.KodProduktuColumn] = value; }
            }

            public string NazwaProduktu
            {
                get
                {
                    if (IsNull(tableZlecenia.NazwaProduktuColumn))
                        throw new StrongTypingException("The value for column 'NazwaProduktu' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.NazwaProduktuColumn];
                }
                set { this[tableZlecenia.NazwaProduktuColumn] = value; }
            }

            public string NazwaWariantu
            {
                get
                {
                    if (IsNull(tableZlecenia.NazwaWariantuColumn))
                        throw new StrongTypingException("The value for column 'NazwaWariantu' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.NazwaWariantuColumn];
                }
                set { this[tableZlecenia.NazwaWariantuColumn] = value; }
            }

            public string NumerZamowienia
            {
                get
                {
                    if (IsNull(tableZlecenia.NumerZamowieniaColumn))
                        throw new StrongTypingException("The value for column 'NumerZamowienia' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.NumerZamowieniaColumn];
                }
                set { this[tableZlecenia.NumerZamowieniaColumn] = value; }
            }

            public string NumerZamowieniaOryginalny
            {
                get
                {
                    if (IsNull(tableZlecenia.NumerZamowieniaOryginalnyColumn))
                        throw new StrongTypingException("The value for column 'NumerZamowieniaOryginalny' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.NumerZamowieniaOryginalnyColumn];
                }
                set { this[tableZlecenia.NumerZamowieniaOryginalnyColumn] = value; }
            }

            public string Operator
            {
                get
                {
                    if (IsNull(tableZlecenia.OperatorColumn))
                        throw new StrongTypingException("The value for column 'Operator' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.OperatorColumn];
                }
                set { this[tableZlecenia.OperatorColumn] = value; }
            }

            public string Opis
            {
                get
                {
                    if (IsNull(tableZlecenia.OpisColumn))
                        throw new StrongTypingException("The value for column 'Opis' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.OpisColumn];
                }
                set { this[tableZlecenia.OpisColumn] = value; }
            }

            public string Produkt
            {
                get
                {
                    if (IsNull(tableZlecenia.ProduktColumn))
                        throw new StrongTypingException("The value for column 'Produkt' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.ProduktColumn];
                }
                set { this[tableZlecenia.ProduktColumn] = value; }
            }

            public string Rysunek
            {
                get
                {
                    if (IsNull(tableZlecenia.RysunekColumn))
                        throw new StrongTypingException("The value for column 'Rysunek' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.RysunekColumn];
                }
                set { this[tableZlecenia.RysunekColumn] = value; }
            }

            public string Status
            {
                get
                {
                    if (IsNull(tableZlecenia.StatusColumn))
                        throw new StrongTypingException("The value for column 'Status' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.StatusColumn];
                }
                set { this[tableZlecenia.StatusColumn] = value; }
            }

            public string Uwagi
            {
                get
                {
                    if (IsNull(tableZlecenia.UwagiColumn))
                        throw new StrongTypingException("The value for column 'Uwagi' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.UwagiColumn];
                }
                set { this[tableZlecenia.UwagiColumn] = value; }
            }

            public string Uwagi1
            {
                get
                {
                    if (IsNull(tableZlecenia.Uwagi1Column))
                        throw new StrongTypingException("The value for column 'Uwagi1' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.Uwagi1Column];
                }
                set { this[tableZlecenia.Uwagi1Column] = value; }
            }

            public string UwagiDoProduktu
            {
                get
                {
                    if (IsNull(tableZlecenia.UwagiDoProduktuColumn))
                        throw new StrongTypingException("The value for column 'UwagiDoProduktu' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.UwagiDoProduktuColumn];
                }
                set { this[tableZlecenia.UwagiDoProduktuColumn] = value; }
            }

            public string Wydzial
            {
                get
                {
                    if (IsNull(tableZlecenia.WydzialColumn))
                        throw new StrongTypingException("The value for column 'Wydzial' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.WydzialColumn];
                }
                set { this[tableZlecenia.WydzialColumn] = value; }
            }

            public string WydzialNazwa
            {
                get
                {
                    if (IsNull(tableZlecenia.WydzialNazwaColumn))
                        throw new StrongTypingException("The value for column 'WydzialNazwa' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.WydzialNazwaColumn];
                }
                set { this[tableZlecenia.WydzialNazwaColumn] = value; }
            }

            public string Wyrob
            {
                get
                {
                    if (IsNull(tableZlecenia.WyrobColumn))
                        throw new StrongTypingException("The value for column 'Wyrob' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.WyrobColumn];
                }
                set { this[tableZlecenia.WyrobColumn] = value; }
            }

            public string Data
            {
                get
                {
                    if (IsNull(tableZlecenia.DataColumn))
                        throw new StrongTypingException("The value for column 'Data' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.DataColumn];
                }
                set { this[tableZlecenia.DataColumn] = value; }
            }

            public string DataZak
            {
                get
                {
                    if (IsNull(tableZlecenia.DataZakColumn))
                        throw new StrongTypingException("The value for column 'DataZak' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.DataZakColumn];
                }
                set { this[tableZlecenia.DataZakColumn] = value; }
            }

            public string DodatkowePole1
            {
                get
                {
                    if (IsNull(tableZlecenia.DodatkowePole1Column))
                        throw new StrongTypingException("The value for column 'DodatkowePole1' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.DodatkowePole1Column];
                }
                set { this[tableZlecenia.DodatkowePole1Column] = value; }
            }

            public string ZamowienieCechy
            {
                get
                {
                    if (IsNull(tableZlecenia.ZamowienieCechyColumn))
                        throw new StrongTypingException("The value for column 'ZamowienieCechy' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.ZamowienieCechyColumn];
                }
                set { this[tableZlecenia.ZamowienieCechyColumn] = value; }
            }

            public string ZamowienieMagazyn
            {
                get
                {
                    if (IsNull(tableZlecenia.ZamowienieMagazynColumn))
                        throw new StrongTypingException("The value for column 'ZamowienieMagazyn' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.ZamowienieMagazynColumn];
                }
                set { this[tableZlecenia.ZamowienieMagazynColumn] = value; }
            }

            public string ZlecGlKontrahent
            {
                get
                {
                    if (IsNull(tableZlecenia.ZlecGlKontrahentColumn))
                        throw new StrongTypingException("The value for column 'ZlecGlKontrahent' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.ZlecGlKontrahentColumn];
                }
                set { this[tableZlecenia.ZlecGlKontrahentColumn] = value; }
            }

            public string ZlecGlProdukt
            {
                get
                {
                    if (IsNull(tableZlecenia.ZlecGlProduktColumn))
                        throw new StrongTypingException("The value for column 'ZlecGlProdukt' in table 'Zlecenia' is DBNull.", null);
                    return (string)this[tableZlecenia.ZlecGlProduktColumn];
                }
                set { this[tableZlecenia.ZlecGlProduktColumn] = value; }
            }

        }

        public partial class OperacjeDataTable : DataTable
        {
            private readonly DataColumn columnId;
            private readonly DataColumn columnIdOperacji;
            private readonly DataColumn columnLp;
            private readonly DataColumn columnNr;
            private readonly DataColumn columnSymbol;
            private readonly DataColumn columnNazwa;
            private readonly DataColumn columnOpis;
            private readonly DataColumn columnUwagi;
            private readonly DataColumn columnMaszyna;
            private readonly DataColumn columnMPK;
            private readonly DataColumn columnKodKresk;
            private readonly DataColumn columnKolejnosc;
            private readonly DataColumn columnIlosc;
            private readonly DataColumn columnNorma;
            private readonly DataColumn columnTj;
            private readonly DataColumn columnTpz;
            private readonly DataColumn columnTc;
            private readonly DataColumn columnStawkaAkordowa;

            public OperacjeDataTable()
            {
                TableName = "Operacje";
                columnId = new DataColumn("Id", typeof(int));
                Columns.Add(columnId);
                columnIdOperacji = new DataColumn("IdOperacji", typeof(int));
                Columns.Add(columnIdOperacji);
                columnLp = new DataColumn("Lp", typeof(int));
                Columns.Add(columnLp);
                columnNr = new DataColumn("Nr", typeof(string));
                columnNr.DefaultValue = string.Empty;
                Columns.Add(columnNr);
                columnSymbol = new DataColumn("Symbol", typeof(string));
                columnSymbol.DefaultValue = string.Empty;
                Columns.Add(columnSymbol);
                columnNazwa = new DataColumn("Nazwa", typeof(string));
                columnNazwa.DefaultValue = string.Empty;
                Columns.Add(columnNazwa);
                columnOpis = new DataColumn("Opis", typeof(string));
                columnOpis.DefaultValue = string.Empty;
                Columns.Add(columnOpis);
                columnUwagi = new DataColumn("Uwagi", typeof(string));
                columnUwagi.DefaultValue = string.Empty;
                Columns.Add(columnUwagi);
                columnMaszyna = new DataColumn("Maszyna", typeof(string));
                columnMaszyna.DefaultValue = string.Empty;
                Columns.Add(columnMaszyna);
                columnMPK = new DataColumn("MPK", typeof(string));
                columnMPK.DefaultValue = string.Empty;
                Columns.Add(columnMPK);
                columnKodKresk = new DataColumn("KodKresk", typeof(string));
                columnKodKresk.DefaultValue = string.Empty;
                Columns.Add(columnKodKresk);
                columnKolejnosc = new DataColumn("Kolejnosc", typeof(int));
                Columns.Add(columnKolejnosc);
                columnIlosc = new DataColumn("Ilosc", typeof(decimal));
                Columns.Add(columnIlosc);
                columnNorma = new DataColumn("Norma", typeof(decimal));
                Columns.Add(columnNorma);
                columnTj = new DataColumn("Tj", typeof(decimal));
                Columns.Add(columnTj);
                columnTpz = new DataColumn("Tpz", typeof(decimal));
                Columns.Add(columnTpz);
                columnTc = new DataColumn("Tc", typeof(decimal));
                Columns.Add(columnTc);
                columnStawkaAkordowa = new DataColumn("StawkaAkordowa", typeof(decimal));
                Columns.Add(columnStawkaAkordowa);
            }

            public DataColumn IdColumn { get { return columnId; } }
            public DataColumn IdOperacjiColumn { get { return columnIdOperacji; } }
            public DataColumn LpColumn { get { return columnLp; } }
            public DataColumn NrColumn { get { return columnNr; } }
            public DataColumn SymbolColumn { get { return columnSymbol; } }
            public DataColumn NazwaColumn { get { return columnNazwa; } }
            public DataColumn OpisColumn { get { return columnOpis; } }
            public DataColumn UwagiColumn { get { return columnUwagi; } }
            public DataColumn MaszynaColumn { get { return columnMaszyna; } }
            public DataColumn MPKColumn { get { return columnMPK; } }
            public DataColumn KodKreskColumn { get { return columnKodKresk; } }
            public DataColumn KolejnoscColumn { get { return columnKolejnosc; } }
            public DataColumn IloscColumn { get { return columnIlosc; } }
            public DataColumn NormaColumn { get { return columnNorma; } }
            public DataColumn TjColumn { get { return columnTj; } }
            public DataColumn TpzColumn { get { return columnTpz; } }
            public DataColumn TcColumn { get { return columnTc; } }
            public DataColumn StawkaAkordowaColumn { get { return columnStawkaAkordowa; } }

            public OperacjeRow NewOperacjeRow() { return (OperacjeRow)NewRow(); }

            public void AddOperacjeRow(OperacjeRow row) { Rows.Add(row); }

            protected override DataTable CreateInstance() { return new OperacjeDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new OperacjeRow(builder); }

            protected override Type GetRowType() { return typeof(OperacjeRow); }
        }

        public partial class OperacjeRow : DataRow
        {
            private readonly OperacjeDataTable tableOperacje;

            internal OperacjeRow(DataRowBuilder rb) : base(rb) { tableOperacje = (OperacjeDataTable)Table; }

            public int Id
            {
                get
                {
                    if (IsNull(tableOperacje.IdColumn))
                        throw new StrongTypingException("The value for column 'Id' in table 'Operacje' is DBNull.", null);
                    return (int)this[tableOperacje.IdColumn];
                }
                set { this[tableOperacje.IdColumn] = value; }
            }

            public int IdOperacji
            {
                get
                {
                    if (IsNull(tableOperacje.IdOperacjiColumn))
                        throw new StrongTypingException("The value for column 'IdOperacji' in table 'Operacje' is DBNull.", null);
                    return (int)this[tableOperacje.IdOperacjiColumn];
                }
                set { this[tableOperacje.IdOperacjiColumn] = value; }
            }

            public int Lp
            {
                get
                {
                    if (IsNull(tableOperacje.LpColumn))
                        throw new StrongTypingException("The value for column 'Lp' in table 'Operacje' is DBNull.", null);
                    return (int)this[tableOperacje.LpColumn];
                }
                set { this[tableOperacje.LpColumn] = value; }
            }

            public string Nr
            {
                get
                {
                    if (IsNull(tableOperacje.NrColumn))
                        throw new StrongTypingException("The value for column 'Nr' in table 'Operacje' is DBNull.", null);
                    return (string)this[tableOperacje.NrColumn];
                }
                set { this[tableOperacje.NrColumn] = value; }
            }

            public string Symbol
            {
                get
                {
                    if (IsNull(tableOperacje.SymbolColumn))
                        throw new StrongTypingException("The value for column 'Symbol' in table 'Operacje' is DBNull.", null);
                    return (string)this[tableOperacje.SymbolColumn];
                }
                set { this[tableOperacje.SymbolColumn] = value; }
            }

            public string Nazwa
            {
                get
                {
                    if (IsNull(tableOperacje.NazwaColumn))
                        throw new StrongTypingException("The value for column 'Nazwa' in table 'Operacje' is DBNull.", null);
                    return (string)this[tableOperacje.NazwaColumn];
                }
                set { this[tableOperacje.NazwaColumn] = value; }
            }

            public string Opis
            {
                get
                {
                    if (IsNull(tableOperacje.OpisColumn))
                        throw new StrongTypingException("The value for column 'Opis' in table 'Operacje' is DBNull.", null);
                    return (string)this[tableOperacje.OpisColumn];
                }
                set { this[tableOperacje.OpisColumn] = value; }
            }

            public string Uwagi
            {
                get
                {
                    if (IsNull(tableOperacje.UwagiColumn))
                        throw new StrongTypingException("The value for column 'Uwagi' in table 'Operacje' is DBNull.", null);
                    return (string)this[tableOperacje.UwagiColumn];
                }
                set { this[tableOperacje.UwagiColumn] = value; }
            }

            public string Maszyna
            {
                get
                {
                    if (IsNull(tableOperacje.MaszynaColumn))
                        throw new StrongTypingException("The value for column 'Maszyna' in table 'Operacje' is DBNull.", null);
                    return (string)this[tableOperacje.MaszynaColumn];
                }
                set { this[tableOperacje.MaszynaColumn] = value; }
            }

            public string MPK
            {
                get
                {
                    if (IsNull(tableOperacje.MPKColumn))
                        throw new StrongTypingException("The value for column 'MPK' in table 'Operacje' is DBNull.", null);
                    return (string)this[tableOperacje.MPKColumn];
                }
                set { this[tableOperacje.MPKColumn] = value; }
            }

            public string KodKresk
            {
                get
                {
                    if (IsNull(tableOperacje.KodKreskColumn))
                        throw new StrongTypingException("The value for column 'KodKresk' in table 'Operacje' is DBNull.", null);
                    return (string)this[tableOperacje.KodKreskColumn];
                }
                set { this[tableOperacje.KodKreskColumn] = value; }
            }

            public int Kolejnosc
            {
                get
                {
                    if (IsNull(tableOperacje.KolejnoscColumn))
                        throw new StrongTypingException("The value for column 'Kolejnosc' in table 'Operacje' is DBNull.", null);
                    return (int)this[tableOperacje.KolejnoscColumn];
                }
                set { this[tableOperacje.KolejnoscColumn] = value; }
            }

            public decimal Ilosc
            {
                get
                {
                    if (IsNull(tableOperacje.IloscColumn))
                        throw new StrongTypingException("The value for column 'Ilosc' in table 'Operacje' is DBNull.", null);
                    return (decimal)this[tableOperacje.IloscColumn];
                }
                set { this[tableOperacje.IloscColumn] = value; }
            }

            public decimal Norma
            {
                get
                {
                    if (IsNull(tableOperacje.NormaColumn))
                        throw new StrongTypingException("The value for column 'Norma' in table 'Operacje' is DBNull.", null);
                    return (decimal)this[tableOperacje.NormaColumn];
                }
                set { this[tableOperacje.NormaColumn] = value; }
            }

            public decimal Tj
            {
                get
                {
                    if (IsNull(tableOperacje.TjColumn))
                        throw new StrongTypingException("The value for column 'Tj' in table 'Operacje' is DBNull.", null);
                    return (decimal)this[tableOperacje.TjColumn];
                }
                set { this[tableOperacje.TjColumn] = value; }
            }

            public decimal Tpz
            {
                get
                {
                    if (IsNull(tableOperacje.TpzColumn))
                        throw new StrongTypingException("The value for column 'Tpz' in table 'Operacje' is DBNull.", null);
                    return (decimal)this[tableOperacje.TpzColumn];
                }
                set { this[tableOperacje.TpzColumn] = value; }
            }

            public decimal Tc
            {
                get
                {
                    if (IsNull(tableOperacje.TcColumn))
                        throw new StrongTypingException("The value for column 'Tc' in table 'Operacje' is DBNull.", null);
                    return (decimal)this[tableOperacje.TcColumn];
                }
                set { this[tableOperacje.TcColumn] = value; }
            }

            public decimal StawkaAkordowa
            {
                get
                {
                    if (IsNull(tableOperacje.StawkaAkordowaColumn))
                        throw new StrongTypingException("The value for column 'StawkaAkordowa' in table 'Operacje' is DBNull.", null);
                    return (decimal)this[tableOperacje.StawkaAkordowaColumn];
                }
                set { this[tableOperacje.StawkaAkordowaColumn] = value; }
            }

        }

        public partial class SkladnikiDataTable : DataTable
        {
            private readonly DataColumn columnId;
            private readonly DataColumn columnIdSkladnika;
            private readonly DataColumn columnLp;
            private readonly DataColumn columnKod;
            private readonly DataColumn columnSymbol;
            private readonly DataColumn columnNazwa;
            private readonly DataColumn columnIlosc;
            private readonly DataColumn columnIloscJed;
            private readonly DataColumn columnIloscNetto;
            private readonly DataColumn columnJm;
            private readonly DataColumn columnKodKreskowy;
            private readonly DataColumn columnMagazyn;
            private readonly DataColumn columnStan;
            private readonly DataColumn columnCecha;
            private readonly DataColumn columnUwagi;

            public SkladnikiDataTable()
            {
                TableName = "Skladniki";
                columnId = new DataColumn("Id", typeof(int));
                Columns.Add(columnId);
                columnIdSkladnika = new DataColumn("IdSkladnika", typeof(int));
                Columns.Add(columnIdSkladnika);
                columnLp = new DataColumn("Lp", typeof(int));
                Columns.Add(columnLp);
                columnKod = new DataColumn("Kod", typeof(string));
                columnKod.DefaultValue = string.Empty;
                Columns.Add(columnKod);
                columnSymbol = new DataColumn("Symbol", typeof(string));
                columnSymbol.DefaultValue = string.Empty;
                Columns.Add(columnSymbol);
                columnNazwa = new DataColumn("Nazwa", typeof(string));
                columnNazwa.DefaultValue = string.Empty;
                Columns.Add(columnNazwa);
                columnIlosc = new DataColumn("Ilosc", typeof(string));
                columnIlosc.DefaultValue = string.Empty;
                Columns.Add(columnIlosc);
                columnIloscJed = new DataColumn("IloscJed", typeof(string));
                columnIloscJed.DefaultValue = string.Empty;
                Columns.Add(columnIloscJed);
                columnIloscNetto = new DataColumn("IloscNetto", typeof(string));
                columnIloscNetto.DefaultValue = string.Empty;
                Columns.Add(columnIloscNetto);
                columnJm = new DataColumn("Jm", typeof(string));
                columnJm.DefaultValue = string.Empty;
                Columns.Add(columnJm);
                columnKodKreskowy = new DataColumn("KodKreskowy", typeof(string));
                columnKodKreskowy.DefaultValue = string.Empty;
                Columns.Add(columnKodKreskowy);
                columnMagazyn = new DataColumn("Magazyn", typeof(string));
                columnMagazyn.DefaultValue = string.Empty;
                Columns.Add(columnMagazyn);
                columnStan = new DataColumn("Stan", typeof(decimal));
                Columns.Add(columnStan);
                columnCecha = new DataColumn("Cecha", typeof(string));
                columnCecha.DefaultValue = string.Empty;
                Columns.Add(columnCecha);
                columnUwagi = new DataColumn("Uwagi", typeof(string));
                columnUwagi.DefaultValue = string.Empty;
                Columns.Add(columnUwagi);
            }

            public DataColumn IdColumn { get { return columnId; } }
            public DataColumn IdSkladnikaColumn { get { return columnIdSkladnika; } }
            public DataColumn LpColumn { get { return columnLp; } }
            public DataColumn KodColumn { get { return columnKod; } }
            public DataColumn SymbolColumn { get { return columnSymbol; } }
            public DataColumn NazwaColumn { get { return columnNazwa; } }
            public DataColumn IloscColumn { get { return columnIlosc; } }
            public DataColumn IloscJedColumn { get { return columnIloscJed; } }
            public DataColumn IloscNettoColumn { get { return columnIloscNetto; } }
            public DataColumn JmColumn { get { return columnJm; } }
            public DataColumn KodKreskowyColumn { get { return columnKodKreskowy; } }
            public DataColumn MagazynColumn { get { return columnMagazyn; } }
            public DataColumn StanColumn { get { return columnStan; } }
            public DataColumn CechaColumn { get { return columnCecha; } }
            public DataColumn UwagiColumn { get { return columnUwagi; } }

            public SkladnikiRow NewSkladnikiRow() { return (SkladnikiRow)NewRow(); }

            public void AddSkladnikiRow(SkladnikiRow row) { Rows.Add(row); }

            protected override DataTable CreateInstance() { return new SkladnikiDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SkladnikiRow(builder); }

            protected override Type GetRowType() { return typeof(SkladnikiRow); }
        }

        public partial class SkladnikiRow : DataRow
        {
            private readonly SkladnikiDataTable tableSkladniki;

            internal SkladnikiRow(DataRowBuilder rb) : base(rb) { tableSkladniki = (SkladnikiDataTable)Table; }

            public int Id
            {
                get
                {
                    if (IsNull(tableSkladniki.IdColumn))
                        throw new StrongTypingException("The value for column 'Id' in table 'Skladniki' is DBNull.", null);
                    return (int)this[tableSkladniki.IdColumn];
                }
                set { this[tableSkladniki.IdColumn] = value; }
            }

            public int IdSkladnika
            {
                get
                {
                    if (IsNull(tableSkladniki.IdSkladnikaColumn))
                        throw new StrongTypingException("The value for column 'IdSkladnika' in table 'Skladniki' is DBNull.", null);
                    return (int)this[tableSkladniki.IdSkladnikaColumn];
                }
                set { this[tableSkladniki.IdSkladnikaColumn] = value; }
            }

            public int Lp
            {
                get
                {
                    if (IsNull(tableSkladniki.LpColumn))
                        throw new StrongTypingException("The value for column 'Lp' in table 'Skladniki' is DBNull.", null);
                    return (int)this[tableSkladniki.LpColumn];
                }
                set { this[tableSkladniki.LpColumn] = value; }
            }

            public string Kod
            {
                get
                {
                    if (IsNull(tableSkladniki.KodColumn))
                        throw new StrongTypingException("The value for column 'Kod' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.KodColumn];
                }
                set { this[tableSkladniki.KodColumn] = value; }
            }

            public string Symbol
            {
                get
                {
                    if (IsNull(tableSkladniki.SymbolColumn))
                        throw new StrongTypingException("The value for column 'Symbol' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.SymbolColumn];
                }
                set { this[tableSkladniki.SymbolColumn] = value; }
            }

            public string Nazwa
            {
                get
                {
                    if (IsNull(tableSkladniki.NazwaColumn))
                        throw new StrongTypingException("The value for column 'Nazwa' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.NazwaColumn];
                }
                set { this[tableSkladniki.NazwaColumn] = value; }
            }

            public string Ilosc
            {
                get
                {
                    if (IsNull(tableSkladniki.IloscColumn))
                        throw new StrongTypingException("The value for column 'Ilosc' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.IloscColumn];
                }
                set { this[tableSkladniki.IloscColumn] = value; }
            }

            public string IloscJed
            {
                get
                {
                    if (IsNull(tableSkladniki.IloscJedColumn))
                        throw new StrongTypingException("The value for column 'IloscJed' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.IloscJedColumn];
                }
                set { this[tableSkladniki.IloscJedColumn] = value; }
            }

            public string IloscNetto
            {
                get
                {
                    if (IsNull(tableSkladniki.IloscNettoColumn))
                        throw new StrongTypingException("The value for column 'IloscNetto' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.IloscNettoColumn];
                }
                set { this[tableSkladniki.IloscNettoColumn] = value; }
            }

            public string Jm
            {
                get
                {
                    if (IsNull(tableSkladniki.JmColumn))
                        throw new StrongTypingException("The value for column 'Jm' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.JmColumn];
                }
                set { this[tableSkladniki.JmColumn] = value; }
            }

            public string KodKreskowy
            {
                get
                {
                    if (IsNull(tableSkladniki.KodKreskowyColumn))
                        throw new StrongTypingException("The value for column 'KodKreskowy' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.KodKreskowyColumn];
                }
                set { this[tableSkladniki.KodKreskowyColumn] = value; }
            }

            public string Magazyn
            {
                get
                {
                    if (IsNull(tableSkladniki.MagazynColumn))
                        throw new StrongTypingException("The value for column 'Magazyn' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.MagazynColumn];
                }
                set { this[tableSkladniki.MagazynColumn] = value; }
            }

            public decimal Stan
            {
                get
                {
                    if (IsNull(tableSkladniki.StanColumn))
                        throw new StrongTypingException("The value for column 'Stan' in table 'Skladniki' is DBNull.", null);
                    return (decimal)this[tableSkladniki.StanColumn];
                }
                set { this[tableSkladniki.StanColumn] = value; }
            }

            public string Cecha
            {
                get
                {
                    if (IsNull(tableSkladniki.CechaColumn))
                        throw new StrongTypingException("The value for column 'Cecha' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.CechaColumn];
                }
                set { this[tableSkladniki.CechaColumn] = value; }
            }

            public string Uwagi
            {
                get
                {
                    if (IsNull(tableSkladniki.UwagiColumn))
                        throw new StrongTypingException("The value for column 'Uwagi' in table 'Skladniki' is DBNull.", null);
                    return (string)this[tableSkladniki.UwagiColumn];
                }
                set { this[tableSkladniki.UwagiColumn] = value; }
            }

        }

        public partial class SkladnikiOperacjiDataTable : DataTable
        {
            private readonly DataColumn columnIdOperacji;
            private readonly DataColumn columnLp;
            private readonly DataColumn columnKod;
            private readonly DataColumn columnSymbol;
            private readonly DataColumn columnNazwa;
            private readonly DataColumn columnIlosc;
            private readonly DataColumn columnJm;

            public SkladnikiOperacjiDataTable()
            {
                TableName = "SkladnikiOperacji";
                columnIdOperacji = new DataColumn("IdOperacji", typeof(int));
                Columns.Add(columnIdOperacji);
                columnLp = new DataColumn("Lp", typeof(int));
                Columns.Add(columnLp);
                columnKod = new DataColumn("Kod", typeof(string));
                columnKod.DefaultValue = string.Empty;
                Columns.Add(columnKod);
                columnSymbol = new DataColumn("Symbol", typeof(string));
                columnSymbol.DefaultValue = string.Empty;
                Columns.Add(columnSymbol);
                columnNazwa = new DataColumn("Nazwa", typeof(string));
                columnNazwa.DefaultValue = string.Empty;
                Columns.Add(columnNazwa);
                columnIlosc = new DataColumn("Ilosc", typeof(string));
                columnIlosc.DefaultValue = string.Empty;
                Columns.Add(columnIlosc);
                columnJm = new DataColumn("Jm", typeof(string));
                columnJm.DefaultValue = string.Empty;
                Columns.Add(columnJm);
            }

            public DataColumn IdOperacjiColumn { get { return columnIdOperacji; } }
            public DataColumn LpColumn { get { return columnLp; } }
            public DataColumn KodColumn { get { return columnKod; } }
            public DataColumn SymbolColumn { get { return columnSymbol; } }
            public DataColumn NazwaColumn { get { return columnNazwa; } }
            public DataColumn IloscColumn { get { return columnIlosc; } }
            public DataColumn JmColumn { get { return columnJm; } }

            public SkladnikiOperacjiRow NewSkladnikiOperacjiRow() { return (SkladnikiOperacjiRow)NewRow(); }

            public void AddSkladnikiOperacjiRow(SkladnikiOperacjiRow row) { Rows.Add(row); }

            protected override DataTable CreateInstance() { return new SkladnikiOperacjiDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SkladnikiOperacjiRow(builder); }

            protected override Type GetRowType() { return typeof(SkladnikiOperacjiRow); }
        }

        public partial class SkladnikiOperacjiRow : DataRow
        {
            private readonly SkladnikiOperacjiDataTable tableSkladnikiOperacji;

            internal SkladnikiOperacjiRow(DataRowBuilder rb) : base(rb) { tableSkladnikiOperacji = (SkladnikiOperacjiDataTable)Table; }

            public int IdOperacji
            {
                get
                {
                    if (IsNull(tableSkladnikiOperacji.IdOperacjiColumn))
                        throw new StrongTypingException("The value for column 'IdOperacji' in table 'SkladnikiOperacji' is DBNull.", null);
                    return (int)this[tableSkladnikiOperacji.IdOperacjiColumn];
                }
                set { this[tableSkladnikiOperacji.IdOperacjiColumn] = value; }
            }

            public int Lp
            {
                get
                {
                    if (IsNull(tableSkladnikiOperacji.LpColumn))
                        throw new StrongTypingException("The value for column 'Lp' in table 'SkladnikiOperacji' is DBNull.", null);
                    return (int)this[tableSkladnikiOperacji.LpColumn];
                }
                set { this[tableSkladnikiOperacji.LpColumn] = value; }
            }

            public string Kod
            {
                get
                {
                    if (IsNull(tableSkladnikiOperacji.KodColumn))
                        throw new StrongTypingException("The value for column 'Kod' in table 'SkladnikiOperacji' is DBNull.", null);
                    return (string)this[tableSkladnikiOperacji.KodColumn];
                }
                set { this[tableSkladnikiOperacji.KodColumn] = value; }
            }

            public string Symbol
            {
                get
                {
                    if (IsNull(tableSkladnikiOperacji.SymbolColumn))
                        throw new StrongTypingException("The value for column 'Symbol' in table 'SkladnikiOperacji' is DBNull.", null);
                    return (string)this[tableSkladnikiOperacji.SymbolColumn];
                }
                set { this[tableSkladnikiOperacji.SymbolColumn] = value; }
            }

            public string Nazwa
            {
                get
                {
                    if (IsNull(tableSkladnikiOperacji.NazwaColumn))
                        throw new StrongTypingException("The value for column 'Nazwa' in table 'SkladnikiOperacji' is DBNull.", null);
                    return (string)this[tableSkladnikiOperacji.NazwaColumn];
                }
                set { this[tableSkladnikiOperacji.NazwaColumn] = value; }
            }

            public string Ilosc
            {
                get
                {
                    if (IsNull(tableSkladnikiOperacji.IloscColumn))
                        throw new StrongTypingException("The value for column 'Ilosc' in table 'SkladnikiOperacji' is DBNull.", null);
                    return (string)this[tableSkladnikiOperacji.IloscColumn];
                }
                set { this[tableSkladnikiOperacji.IloscColumn] = value; }
            }

            public string Jm
            {
                get
                {
                    if (IsNull(tableSkladnikiOperacji.JmColumn))
                        throw new StrongTypingException("The value for column 'Jm' in table 'SkladnikiOperacji' is DBNull.", null);
                    return (string)this[tableSkladnikiOperacji.JmColumn];
                }
                set { this[tableSkladnikiOperacji.JmColumn] = value; }
            }

        }

        public partial class PolaWlasneDataTable : DataTable
        {
            private readonly DataColumn columnIdSkladnika;
            private readonly DataColumn columnNazwa;
            private readonly DataColumn columnWartosc;

            public PolaWlasneDataTable()
            {
                TableName = "PolaWlasne";
                columnIdSkladnika = new DataColumn("IdSkladnika", typeof(int));
                Columns.Add(columnIdSkladnika);
                columnNazwa = new DataColumn("Nazwa", typeof(string));
                columnNazwa.DefaultValue = string.Empty;
                Columns.Add(columnNazwa);
                columnWartosc = new DataColumn("Wartosc", typeof(string));
                columnWartosc.DefaultValue = string.Empty;
                Columns.Add(columnWartosc);
            }

            public DataColumn IdSkladnikaColumn { get { return columnIdSkladnika; } }
            public DataColumn NazwaColumn { get { return columnNazwa; } }
            public DataColumn WartoscColumn { get { return columnWartosc; } }

            public PolaWlasneRow NewPolaWlasneRow() { return (PolaWlasneRow)NewRow(); }

            public void AddPolaWlasneRow(PolaWlasneRow row) { Rows.Add(row); }

            protected override DataTable CreateInstance() { return new PolaWlasneDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PolaWlasneRow(builder); }

            protected override Type GetRowType() { return typeof(PolaWlasneRow); }
        }

        public partial class PolaWlasneRow : DataRow
        {
            private readonly PolaWlasneDataTable tablePolaWlasne;

            internal PolaWlasneRow(DataRowBuilder rb) : base(rb) { tablePolaWlasne = (PolaWlasneDataTable)Table; }

            public int IdSkladnika
            {
                get
                {
                    if (IsNull(tablePolaWlasne.IdSkladnikaColumn))
                        throw new StrongTypingException("The value for column 'IdSkladnika' in table 'PolaWlasne' is DBNull.", null);
                    return (int)this[tablePolaWlasne.IdSkladnikaColumn];
                }
                set { this[tablePolaWlasne.IdSkladnikaColumn] = value; }
            }

            public string Nazwa
            {
                get
                {
                    if (IsNull(tablePolaWlasne.NazwaColumn))
                        throw new StrongTypingException("The value for column 'Nazwa' in table 'PolaWlasne' is DBNull.", null);
                    return (string)this[tablePolaWlasne.NazwaColumn];
                }
                set { this[tablePolaWlasne.NazwaColumn] = value; }
            }

            public string Wartosc
            {
                get
                {
                    if (IsNull(tablePolaWlasne.WartoscColumn))
                        throw new StrongTypingException("The value for column 'Wartosc' in table 'PolaWlasne' is DBNull.", null);
                    return (string)this[tablePolaWlasne.WartoscColumn];
                }
                set { this[tablePolaWlasne.WartoscColumn] = value; }
            }

        }

        public partial class PolaWlasneProduktuZleceniaDataTable : DataTable
        {
            private readonly DataColumn columnIdZlecenia;
            private readonly DataColumn columnNazwa;
            private readonly DataColumn columnWartosc;

            public PolaWlasneProduktuZleceniaDataTable()
            {
                TableName = "PolaWlasneProduktuZlecenia";
                columnIdZlecenia = new DataColumn("IdZlecenia", typeof(int));
                Columns.Add(columnIdZlecenia);
                columnNazwa = new DataColumn("Nazwa", typeof(string));
                columnNazwa.DefaultValue = string.Empty;
                Columns.Add(columnNazwa);
                columnWartosc = new DataColumn("Wartosc", typeof(string));
                columnWartosc.DefaultValue = string.Empty;
                Columns.Add(columnWartosc);
            }

            public DataColumn IdZleceniaColumn { get { return columnIdZlecenia; } }
            public DataColumn NazwaColumn { get { return columnNazwa; } }
            public DataColumn WartoscColumn { get { return columnWartosc; } }

            public PolaWlasneProduktuZleceniaRow NewPolaWlasneProduktuZleceniaRow() { return (PolaWlasneProduktuZleceniaRow)NewRow(); }

            public void AddPolaWlasneProduktuZleceniaRow(PolaWlasneProduktuZleceniaRow row) { Rows.Add(row); }

            protected override DataTable CreateInstance() { return new PolaWlasneProduktuZleceniaDataTable(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new PolaWlasneProduktuZleceniaRow(builder); }

            protected override Type GetRowType() { return typeof(PolaWlasneProduktuZleceniaRow); }
        }

        public partial class PolaWlasneProduktuZleceniaRow : DataRow
        {
            private readonly PolaWlasneProduktuZleceniaDataTable tablePolaWlasneProduktuZlecenia;

            internal PolaWlasneProduktuZleceniaRow(DataRowBuilder rb) : base(rb) { tablePolaWlasneProduktuZlecenia = (PolaWlasneProduktuZleceniaDataTable)Table; }

            public int IdZlecenia
            {
                get
                {
                    if (IsNull(tablePolaWlasneProduktuZlecenia.IdZleceniaColumn))
                        throw new StrongTypingException("The value for column 'IdZlecenia' in table 'PolaWlasneProduktuZlecenia' is DBNull.", null);
                    return (int)this[tablePolaWlasneProduktuZlecenia.IdZleceniaColumn];
                }
                set { this[tablePolaWlasneProduktuZlecenia.IdZleceniaColumn] = value; }
            }

            public string Nazwa
            {
                get
                {
                    if (IsNull(tablePolaWlasneProduktuZlecenia.NazwaColumn))
                        throw new StrongTypingException("The value for column 'Nazwa' in table 'PolaWlasneProduktuZlecenia' is DBNull.", null);
                    return (string)this[tablePolaWlasneProduktuZlecenia.NazwaColumn];
                }
                set { this[tablePolaWlasneProduktuZlecenia.NazwaColumn] = value; }
            }

            public string Wartosc
            {
                get
                {
                    if (IsNull(tablePolaWlasneProduktuZlecenia.WartoscColumn))
                        throw new StrongTypingException("The value for column 'Wartosc' in table 'PolaWlasneProduktuZlecenia' is DBNull.", null);
                    return (string)this[tablePolaWlasneProduktuZlecenia.WartoscColumn];
                }
                set { this[tablePolaWlasneProduktuZlecenia.WartoscColumn] = value; }
            }

        }
    }
}
