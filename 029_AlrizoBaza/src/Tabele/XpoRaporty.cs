using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using AppTools;
using Newtonsoft.Json;
using Alrizo.Tools;
using Alrizo.Tools.Logowanie;
using Alrizo.Types;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele.Raporty;
using Alrizo.Baza.Tabele.Audit;
using Alrizo.Baza.Wyjatki;

namespace Alrizo.Baza.Tabele
{
	/// <summary>
	/// <para>Klasa bazy danych odpowiedzialna za przechowywanie informacji o raportach</para>
	/// </summary>
	public class XpoRaporty : MyXPObject
	{
		public XpoRaporty(Session session, XpoZleceniaProdukcyjne argZlec) : base(session)
		{
			InicjalizujRaport(argZlec, argZlec.KodPracownika);
		}

		public XpoRaporty(Session session, XpoZleceniaProdukcyjne argZlec, Pracownik pracownik) : base(session)
		{
			InicjalizujRaport(argZlec, pracownik);
		}

		public XpoRaporty(Session session, XpoZleceniaOperacje operacja, Pracownik pracownik) : base(session)
		{
			InicjalizujRaport(operacja, pracownik);
		}

		public XpoRaporty(Session session, XpoZleceniaOperacje operacja) : base(session)
		{
			InicjalizujRaport(operacja, operacja.Zlecenie.KodPracownika);
		}

		public void InicjalizujRaport(XpoZleceniaOperacje operacja, Pracownik pracownik)
		{
			// Throws ZablokowaneZlecenieException for a locked order before any field is set, so a
			// blocked order leaves the report unchanged and unattached. A null Zablokowany counts
			// as unlocked.
			zwalidujZlecenie(operacja.Zlecenie.Zlecenie);

			DaneAudytowe = AuditData.GetAuditaData();

			ZlecProd = operacja.Zlecenie;
			// Registers this report in the order's Raporty association. ZlecProd is dereferenced
			// unconditionally below, so a null order still fails further on.
			if (ZlecProd != null) {
				ZlecProd.Raporty.Add(this);
			}

			Operacja = operacja.Operacja;
			ZlecenieOperacja = operacja;

			//Pracownicy
			PracId = pracownik;

			//Ilosci
			Ilosc = 0;

			Data = DateTime.Now;
			Zmiana = 1;

			//Stawki
			var produkt = ZlecProd.Produkt;

			// The rate type comes from the product, while both rates come from the operation.
			// Which one is used is decided later by TypStawki.
			TypStawki = produkt.TypStawki;
			this.StawkaAkord = operacja.StawkaAkord;
			this.StawkaGodz = operacja.StawkaGodz;

			Tj = operacja.Tj;
			Tpz = operacja.Tpz;

			// Falls back to the order's worker when no worker was given. When the order
			// constructor without a worker is used this is already the same value.
			if (PracId == null && ZlecProd.KodPracownika != null) {
				PracId = zlecProd.KodPracownika;
			}
		}

		public void InicjalizujRaport(XpoZleceniaProdukcyjne argZlec, Pracownik pracownik)
		{
			zwalidujZlecenie(argZlec.Zlecenie);

			DaneAudytowe = AuditData.GetAuditaData();

			ZlecProd = argZlec;

			//Pracownicy
			PracId = pracownik;

			//Ilosci
			Ilosc = 0;

			Data = DateTime.Now;
			Zmiana = 1;

			//Stawki
			var produkt = argZlec.Produkt;

			//Automatycznie bierzemy stawkę zleceniową
			TypStawki = produkt.TypStawki;
			// Only the rate that matches the product's rate type is filled from the order's
			// Stawka; the other stays zero.
			if (produkt.TypStawki == TypStawkiEnum.Akord)
				this.StawkaAkord = argZlec.Stawka;
			else if (produkt.TypStawki == TypStawkiEnum.Godzinowa)
				this.StawkaGodz = argZlec.Stawka;

			// Standard times come from the product here but from the order in SetFromZlec.
			Tj = produkt.Tj;
			Tpz = produkt.Tpz;

			if (PracId == null && ZlecProd.KodPracownika != null) {
				PracId = zlecProd.KodPracownika;
			}
		}

		public void InicjalizujRaport(XpoZleceniaProdukcyjne argZlec)
		{
			// Validation also runs inside the two-argument overload, so a locked order throws on
			// the first check.
			zwalidujZlecenie(argZlec.Zlecenie);

			InicjalizujRaport(argZlec, argZlec.KodPracownika);
		}

		public XpoRaporty()
		{
		}

		public XpoRaporty(Session session) : base(session)
		{
		}

		private bool zwalidujZlecenie(XpoZlecenia zlecenie)
		{
			if (zlecenie.Zablokowany.HasValue) {
				if (zlecenie.Zablokowany.Value) {
					throw new ZablokowaneZlecenieException(zlecenie);
				}
			}

			return true;
		}

		protected override void OnSaving()
		{
			// Rates come from the order only for reports without an operation and with both rates
			// still zero. Operation-based reports keep the operation's rates, even when those are
			// zero.
			if (ZlecProd != null && Operacja == null && StawkaAkord == 0 && StawkaGodz == 0) {
				if (ZlecProd.TypStawki == TypStawkiEnum.Akord) {
					StawkaAkord = ZlecProd.Stawka;
				} else if (ZlecProd.TypStawki == TypStawkiEnum.Godzinowa) {
					StawkaGodz = ZlecProd.Stawka;
				}
			}

			// Sub-reports take precedence: their summed times always overwrite CzasPracy, even a
			// value set by hand. Otherwise CzasDo - CzasOd is used only when CzasPracy is null.
			// Because the field starts as TimeSpan.Zero rather than null, that fallback applies
			// only after CzasPracy has been cleared explicitly.
			if (PodRaporty.Count > 0) {
				var tmpCzas = TimeSpan.Zero;
				foreach (var pr in PodRaporty) {
					tmpCzas += pr.GetCzasPracy();
				}
				CzasPracy = tmpCzas;
			} else if (CzasOd.HasValue) {
				if (CzasDo.HasValue) {
					// If CzasDo is before CzasOd the difference is negative, and it is stored as
					// is.
					TimeSpan ts = CzasDo.Value - CzasOd.Value;
					if (!CzasPracy.HasValue) {
						CzasPracy = ts;
					}
				}
			}
			base.OnSaving();
		}

		protected override void OnSaved()
		{
			base.OnSaved();
		}

		public void SetFromZlec(XpoZleceniaProdukcyjne argZlec)
		{
			if (argZlec != null) {
				this.zlecProd = argZlec;

				//Pracownicy
				PracId = argZlec.KodPracownika;

				//Ilosci
				Ilosc = 0;

				Data = DateTime.Now;

				// Unlike InicjalizujRaport, this neither validates the order lock nor sets Zmiana
				// or audit data.
				argZlec.Raporty.Add(this);

				//Stawki
				if (argZlec.Produkt != null) {
					// Here the rate type comes from the order, not the product; the product is
					// only checked for null.
					TypStawki = argZlec.TypStawki;
					if (argZlec.TypStawki == TypStawkiEnum.Akord)
						this.StawkaAkord = argZlec.Stawka;
					else if (argZlec.TypStawki == TypStawkiEnum.Godzinowa)
						this.StawkaGodz = argZlec.Stawka;

					Tj = argZlec.Tj;
					Tpz = argZlec.Tpz;
				}
			}
		}

		public void SetFromOperacja(XpoZleceniaOperacje operacja)
		{
			// Overwrites both rates and the standard times from the operation, whatever the rate
			// type. ZlecenieOperacja is not set here.
			Operacja = operacja.Operacja;

			//Stawki
			Tpz = operacja.Tpz;
			Tj = operacja.Tj;
			StawkaAkord = operacja.StawkaAkord;
			StawkaGodz = operacja.StawkaGodz;
		}

		public TimeSpan GetCzasPracy()
		{
			if (CzasPracy.HasValue) {
				return CzasPracy.Value;
			} else {
				return TimeSpan.Zero;
			}
		}

		public decimal GetKosztPracy()
		{
			if (ZlecProd?.Produkt == null)
				return 0;

			var czasPracy = GetCzasPracy();

			// Sub-reports return zero so that a team's cost is counted once, on the main report.
			// The check runs after the product check, so a report without a product also yields
			// zero.
			if (RaportGlowny != null) {
				return 0;
			}

			decimal rpt = RaportySerwis.GetKosztPracy(ZlecProd.TypStawki, IloscOperacji, Ilosc, ZlecProd.Ilosc,
						  StawkaAkord, StawkaGodz, czasPracy, Tpz, Tj);

			// MnoznikKosztuRaportu scales the computed cost, e.g. 120.00 × 0.5 = 60.00. The
			// default of 1.0 leaves the cost unchanged.
			rpt = rpt * mnoznikKosztuRaportu;

			return rpt;
		}

		public bool CzyWykonanyEpilog { get; set; }

		private static Logger _logger = new Logger("XpoRaporty");

		[NonPersistent]
		public bool czyUstawione;

		/// <summary>
		/// <para>Obiekt przetrzymujący informacje o danych audytowych</para>
		/// </summary>
		[Persistent]
		public AuditData DaneAudytowe { get; set; }

		/// <summary>
		/// <para>Kolekcja podraportów - wykorzystywana do powiązania raportów jednego operatora z raportami wielu operatorów</para>
		/// </summary>
		[Association(nameof(PodRaporty), typeof(XpoRaporty))]
		[Aggregated]
		public XPCollection<XpoRaporty> PodRaporty
		{
			get {
				return GetCollection<XpoRaporty>(nameof(PodRaporty));
			}
		}

		[Association(nameof(WystawioneDokumenty), typeof(WystawionyDokument))]
		[Aggregated]
		public XPCollection<WystawionyDokument> WystawioneDokumenty
		{
			get {
				return GetCollection<WystawionyDokument>(nameof(WystawioneDokumenty));
			}
		}

		/// <summary>
		/// <para>Uchwyt raportu bazowego</para>
		/// </summary>
		public XpoRaporty RaportBazowy { get; set; }

		/// <summary>
		/// <para>Uchwyt raportu nadrzędnego - jeżeli istnieje, nadległymi raportami niższego rzędu</para>
		/// </summary>
		[Association(nameof(PodRaporty))]
		public XpoRaporty RaportGlowny { get; set; }

		/// <summary>
		/// <para>Uwagi do raportu</para>
		/// </summary>
		[Size(-1)]
		public string Uwagi
		{
			get { return uwagi; }
			set {
				SetPropertyValue(nameof(Uwagi), ref uwagi, value);
			}
		}

		/// <summary>
		/// A shallow copy: references such as the order, worker, machine and audit data are shared
		/// with the target, not duplicated. Sub-reports, documents, RaportGlowny and Archiwalny are
		/// not copied.
		/// </summary>
		public virtual void KopiujRaport(XpoRaporty raportDocelowy)
		{
			raportDocelowy.DaneAudytowe			= this.DaneAudytowe;
			raportDocelowy.Uwagi				= this.Uwagi;
			raportDocelowy.CzasPracy			= this.CzasPracy;
			raportDocelowy.CzyPoprawnyRaport	= this.CzyPoprawnyRaport;
			raportDocelowy.Data					= this.Data;
			raportDocelowy.Dokument				= this.Dokument;
			raportDocelowy.Ilosc				= this.Ilosc;
			raportDocelowy.IloscOperacji		= this.IloscOperacji;
			raportDocelowy.IlBrak				= this.IlBrak;
			raportDocelowy.MnoznikKosztuRaportu = this.MnoznikKosztuRaportu;
			raportDocelowy.NrBrygady			= this.NrBrygady;
			raportDocelowy.PracId				= this.PracId;
			raportDocelowy.ZlecProd				= this.ZlecProd;
			raportDocelowy.Zmiana				= this.Zmiana;
			raportDocelowy.CzasOd				= this.CzasOd;
			raportDocelowy.CzasDo				= this.CzasDo;
			raportDocelowy.ZlecProd				= this.ZlecProd;
			raportDocelowy.Zmiana				= this.Zmiana;
			raportDocelowy.Maszyna				= this.Maszyna;
			raportDocelowy.Operacja				= this.Operacja;
			raportDocelowy.PrzyczynaBledu		= this.PrzyczynaBledu;
			raportDocelowy.StawkaAkord			= this.StawkaAkord;
			raportDocelowy.StawkaGodz			= this.StawkaGodz;
			raportDocelowy.Tj					= this.Tj;
			raportDocelowy.Tpz					= this.Tpz;
			raportDocelowy.TypStawki			= this.TypStawki;
			raportDocelowy.ZlecenieMaszyna		= this.ZlecenieMaszyna;
			raportDocelowy.ZlecenieOperacja		= this.ZlecenieOperacja;
		}

		/// <summary>
		/// Returning false turns off change tracking for reports.
		/// </summary>
		public override bool TrackChanges()
		{
			return false;
		}

		/// <summary>
		/// <para>Słowny opis operacji wykonanej podczas realizacji raportu</para>
		/// </summary>
		public XpoRapOper RaportOperacji { get; set; }


		/// <summary>
		/// The empty overrides disable the base class edit handling for this type.
		/// </summary>
		protected override void BeginEdit()
		{
		}

		protected override void EndEdit()
		{
		}

		protected override void CancelEdit()
		{
		}
		private string uwagi;
		private decimal mnoznikKosztuRaportu = 1.0m;

		public decimal MnoznikKosztuRaportu
		{
			get {
				return mnoznikKosztuRaportu;
			}
			set { mnoznikKosztuRaportu = value; }
		}
		private bool czyPoprawnyRaport = true;

		/// <summary>
		/// <para>Znacznik uniemożliwiający ustalenie wartości raportu w przypadku błędnych danych</para>
		/// </summary>
		public bool CzyPoprawnyRaport
		{
			get { return czyPoprawnyRaport; }
			set { czyPoprawnyRaport = value; }
		}
		private int nrBrygady;

		/// <summary>
		/// <para>Identyfikator raportów dotyczących tej samej pracy przy operacji do produkcji</para>
		/// </summary>
		public int NrBrygady
		{
			get { return nrBrygady; }
			set { nrBrygady = value; }
		}

		/// <summary>
		/// <para>Uchwyt pracownika odpowiedzialnego za wykonanie raportu</para>
		/// </summary>
		[NoForeignKey]
		public Pracownik PracId { get; set; }

		private XpoZleceniaProdukcyjne zlecProd;

		/// <summary>
		/// <para>Uchwyt zleceń produkcyjnych, którego operator, do którego odnosi się raport wykonywał</para>
		/// </summary>
		[Association(nameof(XpoZleceniaProdukcyjne.Raporty))]
		public XpoZleceniaProdukcyjne ZlecProd
		{
			get {
				return zlecProd;
			}
			set {
				zlecProd = value;
			}
		}

		private DateTime data;

		/// <summary>
		/// <para>Data realizacji raportu</para>
		/// </summary>
		public DateTime Data
		{
			get {
				return data;
			}
			set {
				data = value;
			}
		}

		/// <summary>
		/// Shift 1 is the default for new reports.
		/// </summary>
		private int zmiana = 1;
		public int Zmiana
		{
			get { return zmiana; }
			set { zmiana = value; }
		}
		private decimal ilosc;
		[DbType("decimal(18,6)")]
		public decimal Ilosc
		{
			get {
				return ilosc;
			}
			set {
				ilosc = value;
			}
		}
		[DbType("decimal(18,6)")]
		public decimal IlBrak { get; set; }
		/// <summary>
		/// Starts at zero rather than null; GetCzasPracy also maps null to zero.
		/// </summary>
		private TimeSpan? czasPracy = TimeSpan.Zero;

		/// <summary>
		/// <para>Czas trwania raportu</para>
		/// </summary>
		public TimeSpan? CzasPracy
		{
			get {
				return czasPracy;
			}
			set {
				if (value != null && value.HasValue) {
					// Values above RaportySerwis.MaksymalnyCzasPracy are clamped to that maximum,
					// not rejected. The report is marked incorrect and the note is prepended to
					// Uwagi before the early return, so a later setter call cannot undo the flag.
					if (value.Value > RaportySerwis.MaksymalnyCzasPracy) {
						CzyPoprawnyRaport = false;
						// The new note goes in front of the existing remarks, so repeated clamping
						// stacks messages in Uwagi. Oid may still be its unsaved value when this
						// runs from an initializer.
						Uwagi = $"Raport numer: {this.Oid} przekroczył maksymalny czas pracy - obecna wartość to {value}" + Uwagi;
						_logger.Error($"Raport numer: {this.Oid} przekroczył maksymalny czas pracy - obecna wartość to {value}");
						czasPracy = RaportySerwis.MaksymalnyCzasPracy;
						return;
					}
				}
				czasPracy = value;
			}
		}

		/// <summary>
		/// <para>Czas rozpoczęcia raportu</para>
		/// </summary>
		public DateTime? CzasOd { get; set; }

		/// <summary>
		/// <para>Czas zakończenia raportu</para>
		/// </summary>
		public DateTime? CzasDo { get; set; }

		/// <summary>
		/// <para>Wykonywana operacja</para>
		/// </summary>
		public XpoOperacje Operacja { get; set; }

		private decimal iloscOperacji;

		/// <summary>
		/// <para>Ilość operacji wykonana w czasie raportu</para>
		/// </summary>
		[DbType("decimal(10,2)")]
		public decimal IloscOperacji
		{
			get {
				return iloscOperacji;
			}
			set {
				iloscOperacji = value;
			}
		}

		/// <summary>
		/// <para>Czas przygotowawczo-zakonczeniowy operacji</para>
		/// </summary>
		[DbType("decimal(18,2)")]
		public decimal Tpz { get; set; }

		/// <summary>
		/// <para>Czas jednostkowy operacji</para>
		/// </summary>
		[DbType("decimal(18,4)")]
		public decimal Tj { get; set; }

		/// <summary>
		/// <para>Typ stawki na podstawie którego rozliczany jest robotownik</para>
		/// </summary>
		public TypStawkiEnum TypStawki;

		/// <summary>
		/// <para>Stawka zadeklarowana w przypadku typu stawki godzinowej</para>
		/// </summary>
		[DbType("decimal(18,6)")]
		public decimal StawkaGodz { get; set; }

		[DbType("decimal(18,6)")]
		public decimal StawkaAkord { get; set; }

		/// <summary>
		/// <para>Maszyna na której wykonywana jest operacja</para>
		/// </summary>
		public XpoMaszyny Maszyna { get; set; }

		/// <summary>
		/// Never null: a null assignment is stored as an empty string. The column holds 30
		/// characters.
		/// </summary>
		private string dokument = "";
		/// <summary>
		/// <para>Dokument związany z raportem - odniesienie do indeksu zewnętrzenego formularza produkcyjnego</para>
		/// </summary>
		[DbType("varchar(30)")]
		public string Dokument
		{
			get {
				return dokument;
			}
			set {
				if (value == null) {
					dokument = "";
				} else {
					dokument = value;
				}
			}
		}

		/// <summary>
		/// <para>Kod błędu producyjnego powodującego brak lub opóźnienie podczas wykonywania raportu</para>
		/// </summary>
		public XpoBledyRap PrzyczynaBledu
		{
			get; set;
		}

		/// <summary>
		/// <para>Relacja do oryginalnej procedury wykonywanej przy raportowaniu</para>
		/// </summary>
		public XpoZleceniaOperacje ZlecenieOperacja
		{
			get; set;
		}

		/// <summary>
		/// <para>Relacja do wykonywanej maszyny produkcyjnej</para>
		/// </summary>
		public XpoZleceniaMaszyny ZlecenieMaszyna
		{
			get; set;
		}

		/// <summary>
		/// <para>Właściwość obliczeniowa zwracająca nazwisko i imię pracownika wykonującego raport</para>
		/// </summary>
		[NonPersistent]
		public string Pracownik
		{
			get {
				if (PracId != null) {
					return PracId.NazwiskoImie;
				} else {
					return "";
				}
			}
		}

		/// <summary>
		/// <para>Właściwość obliczeniowa informuje czy raport jest występuje w połączeniu z innymi raportami - prace brygadowe</para>
		/// </summary>
		[NonPersistent]
		public bool JestCzesciaRaportuBrygady
		{
			get {
				// Only a positive team number marks a report as part of a team; 0 and negative
				// values do not.
				return nrBrygady > 0;
			}
		}

		/// <summary>
		/// <para>Znacznik odpowiedzialny za przechowywanie informacji czy raport jest archiwalny</para>
		/// </summary>
		public bool Archiwalny
		{
			get; set;
		}
	}

	/// <summary>
	/// <para>Klasa bazy danych odpowiedzialna za relację z tabelą raportów z ilością wystąpień kodów błędów</para>
	/// </summary>
	[Persistent("xpoBledyRap")]
	public class XpoBledyRap : MyXPObject
	{
		[DbType("varchar(100)")]
		public string Nazwa;

		[DbType("varchar(5)")]
		public string Symbol;

		/// <summary>
		/// This constructor has no Session, so the object is bound to the default session of the
		/// base class.
		/// </summary>
		public XpoBledyRap(string argSymbol, string argNazwa)
		{
			Symbol = argSymbol;
			Nazwa = argNazwa;
		}

		public XpoBledyRap(Session session) : base(session)
		{
		}

		public XpoBledyRap() : base()
		{
		}

		protected override void OnDeleting()
		{
			var col = new XPCollection<XpoRaporty>(Session, new BinaryOperator("PrzyczynaBledu", this), new SortProperty("Oid", DevExpress.Xpo.DB.SortingDirection.Ascending));
			// Deletion is blocked by throwing an exception before base.OnDeleting, after a
			// message box is shown. The check looks only at reports visible through
			// this Session.
			if (col.Count > 0) {
				MyMsgBox.Mess("Ten kod błędu jest użyty w raportach\nNie może być usunięty");
				throw new InvalidOperationException("Ten kod błędu jest użyty w raportach\nNie może być usunięty");
			}
			base.OnDeleting();
		}

	}

	[Persistent("xpoWydania")]
	public class XpoWydania : MyXPObject
	{
		[Association("ZlecProdWydania")]
		public XpoZleceniaProdukcyjne ZlecProd;

		/// <summary>
		/// This string name must match the association on XpoPozycjeWydan.Wydanie.
		/// </summary>
		[Association("Wydania", typeof(XpoPozycjeWydan))]
		[Aggregated]
		public XPCollection Pozycje
		{
			get { return GetCollection(nameof(Pozycje)); }
		}

		/// <summary>
		/// The issue date defaults to the moment the object is created, not when it is saved.
		/// </summary>
		private DateTime data = DateTime.Now;

		public DateTime Data
		{
			get {
				return data;
			}
			set {
				data = value;
			}
		}

		private decimal iloscProduktu;
		[DbType("decimal(18,4)")]
		[Persistent()]
		public decimal IloscProduktu
		{
			get {
				return iloscProduktu;
			}
			set {
				iloscProduktu = value;
			}
		}

		private decimal iloscZrealizowana;
		[DbType("decimal(18,4)")]
		[Persistent()]
		public decimal IloscZrealizowana
		{
			get {
				return iloscZrealizowana;
			}
			set {
				iloscZrealizowana = value;
			}
		}

		public XpoWydania(Session session) : base(session)
		{
		}

		public XpoWydania()
		{
		}
	}

	[Persistent("xpoPozycjeWydan")]
	public class XpoPozycjeWydan : MyXPObject
	{
		[Association("Wydania")]
		public XpoWydania Wydanie;

		XpoTowary skladnik;

		public XpoTowary Skladnik
		{
			get {
				return skladnik;
			}
			set {
				skladnik = value;
			}
		}

		private decimal iloscWydana;
		[DbType("decimal(18,4)")]
		[Persistent()]
		public decimal IloscWydana
		{
			get {
				return iloscWydana;
			}
			set {
				iloscWydana = value;
			}
		}

		private decimal iloscRozchodowana;
		[DbType("decimal(18,4)")]
		[Persistent()]
		public decimal IloscRozchodowana
		{
			get {
				return iloscRozchodowana;
			}
			set {
				iloscRozchodowana = value;
			}
		}

		public XpoPozycjeWydan(Session session) : base(session)
		{
		}

		public XpoPozycjeWydan()
		{
		}
	}


}
