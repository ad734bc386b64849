/*
 * Imports data from dBASE III exchange files in a user-chosen folder into the warehouse database
 * (through Db.Mag) and into XPO objects. Choosing a folder with cmdOpen, or typing one and leaving
 * the box, runs setDisp, which validates the folder and enables the buttons. One button creates
 * the empty exchange tables; each import button runs one import method, and all of them share
 * impFolder, the Jet connection and the log/logErr pair. Each import counts its rows, may narrow
 * them to a range through Podzial, and walks a reader. It creates or updates records by code and
 * calls SaveSess at intervals. Structures and operations find products only if the goods already
 * exist, so goods go first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Data.OleDb;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

using AppTools;
using Alrizo.Baza;
using Alrizo.Baza.Serwisy;
using Alrizo.Baza.Tabele;
using Alrizo.Types;

using DevExpress.Xpo;
using DevExpress.Data.Filtering;

namespace Alrizo.Amadeusz.Import
{
  /// <summary>
  /// Fixed-size modal dialog; every import button starts disabled and stays so until setDisp
  /// accepts a folder.
  /// </summary>
  public class ImpForm : DevExpress.XtraEditors.XtraForm
  {
    private DevExpress.XtraEditors.SimpleButton cmdMkData;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    private DevExpress.XtraEditors.SimpleButton cmdOpen;
    private DevExpress.XtraEditors.TextEdit textEditPath;

    private System.Windows.Forms.Label label1;
    private DevExpress.XtraEditors.SimpleButton cmdImpTow;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private DevExpress.XtraEditors.SimpleButton cmdImpStru;
    private System.Windows.Forms.Label label5;
    private DevExpress.XtraEditors.SimpleButton cmdImpFirm;
    private DevExpress.XtraEditors.SimpleButton cmdImpOper;
    private DevExpress.XtraEditors.SimpleButton cmdImpMasz;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    /// <summary>
    /// When checked, each import asks for a row range through Podzial; impMaszyn asks only when run
    /// on its own, not for a linked operation.
    /// </summary>
    private DevExpress.XtraEditors.CheckEdit chkFragment;
    /// <summary>
    /// Each import method creates these two log files, CloseLog disposes them and sets them to
    /// null, and impMaszyn writes into impOper's pair when called from it.
    /// </summary>
    private AppLog log = null;
    private AppLog logErr = null;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// After checkPath succeeds this ends with a backslash, which the imports depend on when they
    /// append a bare file name such as "towImp.dbf".
    /// </summary>
    private string impFolder = "";

    /// <summary>
    /// Shared by every import; openConn reuses this object, and impOper sets it to null at its end,
    /// so the next openConn builds a new one.
    /// </summary>
    private OleDbConnection connection = new OleDbConnection();

    public ImpForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }


    /// <summary>
    /// Asks for confirmation first, because mkData deletes any existing exchange files in the
    /// folder.
    /// </summary>
    private void cmdMkData_Click(object sender, System.EventArgs e)
    {
      if(!MyMsgBox.TakNie("Czy zapisać puste pliki wymiany do forlderu " + impFolder + " ?")) return;
      mkData();
    }


    /// <summary>
    /// Closes the shared connection if it exists (which also ends any reader still open on it) or
    /// creates a new one, then reopens it against impFolder.
    /// </summary>
    private void openConn()
    {
      if(connection != null)
      {
        connection.Close();
      }
      else
      {
        connection = new OleDbConnection();
      }
      // With the Jet dBASE driver the folder is the data source and each .dbf file is a table, so
      // the queries name tables by file name.
      connection.ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source='" + impFolder + @"';Extended Properties=dBASE III;User ID=Admin;Password=";
      try
      {
        connection.Open();
      }
      catch(Exception)
      {
        // Shows the message and rethrows, so the click handler's catch still writes the error to
        // the logs and reports it.
        MyMsgBox.Mess("Błąd otwarcia połączenia");
        throw;
      }
    }

    /// <summary>
    /// Recreates the five exchange tables from scratch; each block deletes the old file and runs
    /// CREATE TABLE, so any data already in those files is lost.
    /// </summary>
    private void mkData()
    {
      openConn();
      OleDbCommand cmd = new OleDbCommand();
      cmd.Connection = connection;

      string fn = "towImp.dbf";
      FileInfo fInfo = new FileInfo(impFolder + @"\" + fn);
      // The old file is removed so that CREATE TABLE starts from a new, empty file.
      if(fInfo.Exists) fInfo.Delete();
      // Goods table; Typ later decides the goods type in impTow (U, O, P, or M/blank). impTow also
      // reads an optional Norma column that is not created here.
      cmd.CommandText = 
        String.Format(@"
                CREATE TABLE {0} (
                  Typ       CHAR(1),
                  Id        NUMERIC(10,0),
                  Symbol    CHAR(40),
                  Nazwa     CHAR(100),
                  Opis      CHAR(100),
                  Uwagi     CHAR(100),
                  KodPask   CHAR(100),
                  Jm        CHAR(10),
                  PKWiU     CHAR(20),
                  SWW       CHAR(20),
                  VatProc   NUMERIC(6,2),
                  VatKod    CHAR(5),  
                  CenaEw    NUMERIC(12,2),
                  CenaN     NUMERIC(12,2),
                  CenaB     NUMERIC(12,2))
                ", fn);
      cmd.ExecuteNonQuery();

      fn = "struImp.dbf";
      fInfo = new FileInfo(impFolder + @"\" + fn);
      if(fInfo.Exists) fInfo.Delete();
      // One row per product–component pair; Produkt, Skladnik and Odpad are goods codes that
      // impStruk resolves with GetTowByKod, and the Pm columns name the department.
      cmd.CommandText = 
        String.Format(@"
                CREATE TABLE {0} (
                  Produkt   CHAR(40), 
                  Skladnik  CHAR(40), 
                  Odpad     CHAR(40), 
                  IloscN    NUMERIC(18,6), 
                  IloscB    NUMERIC(18,6), 
                  OdpadMt   NUMERIC(18,6),
                  Wariant   Char(100),
                  PmSymbol  Char(5),
                  PmNazwa   Char(50),
                  PmNumer   Numeric(10,0),
                  Kolejnosc INT  
                  )
                ", fn);
      cmd.ExecuteNonQuery();

      fn = "operImp.dbf";
      fInfo = new FileInfo(impFolder + @"\" + fn);
      if(fInfo.Exists) fInfo.Delete();
      // Operations per product; a non-zero OperId ties a row to the maszImp rows carrying the same
      // OperId.
      cmd.CommandText = 
        String.Format(@"
                CREATE TABLE {0} (
								OperId		NUMERIC(10,0),	
                  Produkt   CHAR(40), 
                  NrOper	  CHAR(3),
								Kolejnosc NUMERIC(18,0), 
                  Symbol    CHAR(10),
								Nazwa			CHAR(40),
								Ilosc			NUMERIC(18,3),
                  Tpz		    NUMERIC(18,2), 
                  Tj		    NUMERIC(18,4), 
                  StawGodz  NUMERIC(18,6), 
                  StawAkor  NUMERIC(18,6), 
                  Opis		  Char(200),  
                  Uwagi		  Char(200)  
                  )
                ", fn);
      cmd.ExecuteNonQuery();

      fn = "maszImp.dbf";
      fInfo = new FileInfo(impFolder + @"\" + fn);
      if(fInfo.Exists) fInfo.Delete();
      // Machines; rows with OperId 0 are the ones imported by the standalone machine import.
      cmd.CommandText = 
        String.Format(@"
                CREATE TABLE {0} (
                  Produkt   CHAR(40), 
								OperId		NUMERIC(10,0),	
								Kolejnosc NUMERIC(18,0), 
                  Symbol    CHAR(10),
								Nazwa			CHAR(40),
                  Tpz		    NUMERIC(18,2), 
                  Tj		    NUMERIC(18,4), 
                  Ilosc			NUMERIC(18,6), 
                  KosztGodz NUMERIC(18,6), 
								Stanowisko Char(15),
                  Opis		  Char(254)  
                  )
                ", fn);
      cmd.ExecuteNonQuery();


      fn = "firmImp.dbf";
      fInfo = new FileInfo(impFolder + @"\" + fn);
      if(fInfo.Exists) fInfo.Delete();
      // Contractor table read by impKontrah; Symbol is the code checked against existing
      // contractors.
      cmd.CommandText = 
        String.Format(@"
                CREATE TABLE {0} (
                  Typ       CHAR(1),
                  Id        NUMERIC(10,0),
                  Symbol    CHAR(20),
                  NazwaSkr  CHAR(40),
                  Nazwa     CHAR(254),
                  Opis      CHAR(254),
                  Uwagi     CHAR(254),
                  Nip       CHAR(16),
                  Pesel     CHAR(16),
                  Ulica     CHAR(35),
                  NrDomu    CHAR(10),
                  NrLokalu  CHAR(10),
                  Miasto    CHAR(35),
                  KodPocz   CHAR(6),
                  Telefon   CHAR(50),
                  Fax       CHAR(50),
                  Bank      CHAR(100),
                  Konto     CHAR(100))
                ", fn);
      cmd.ExecuteNonQuery();

      // Closed before the message so the new files are not held open while the user reads it.
      connection.Close();
      MyMsgBox.Mess("Zostały założone trzy tabele :\n   - towImp.dbf\n   - struImp.dbf\n   - operImp.dbf\n   - maszImp.dbf\n   - firmImp.dbf\nnależy je wypełnić i wykonać import danych");
    }

    /// <summary>
    /// Lets the user pick the exchange folder, copies it into the text box and validates it through
    /// setDisp.
    /// </summary>
    private void cmdOpen_Click(object sender, System.EventArgs e)
    {
      folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
      folderBrowserDialog.Description = "Wskaż folder wymiany danych";
      folderBrowserDialog.ShowNewFolderButton = true;

      if(folderBrowserDialog.ShowDialog(this) != DialogResult.OK) return;

      impFolder = folderBrowserDialog.SelectedPath;
      textEditPath.Text = impFolder;
      setDisp();
    }

    /// <summary>
    /// On a valid folder, locks the path box and enables the buttons; otherwise clears impFolder
    /// and disables them, so no import can run against a bad path.
    /// </summary>
    private void setDisp()
    {
      if(checkPath())
      {
        // Read back from the box after checkPath, so impFolder picks up the appended backslash:
        // "C:\Wym" becomes "C:\Wym\".
        impFolder = textEditPath.Text;
        setKey(true);
        textEditPath.Enabled = false;
        cmdMkData.Focus();
      }
      else
      {
        impFolder = "";
        setKey(false);
        textEditPath.Enabled = true;
      }
    }

    /// <summary>
    /// Enables or disables every action button together; the folder button and path box are handled
    /// by setDisp.
    /// </summary>
    private void setKey(bool argEnabled)
    {
      cmdMkData.Enabled = argEnabled;
      cmdImpStru.Enabled = argEnabled;
      cmdImpTow.Enabled = argEnabled;
      cmdImpFirm.Enabled = argEnabled;
      cmdImpOper.Enabled = argEnabled;
      cmdImpMasz.Enabled = argEnabled;
    }

    /// <summary>
    /// Besides checking that the directory exists, appends a trailing backslash to the box text,
    /// which setDisp then copies into impFolder.
    /// </summary>
    private bool checkPath()
    {
      if(!Directory.Exists(textEditPath.Text))
      {
        MyMsgBox.Mess("To nie jest prawidłowy folder");
        return false;
      }
      if(!textEditPath.Text.EndsWith(@"\"))
      {
        textEditPath.Text += @"\";
      }
      return true;
    }

    private void textEditPath_Leave(object sender, System.EventArgs e)
    {
      // An empty box is ignored, so tabbing out of it without typing shows no error.
      if(textEditPath.Text == "")
      {
        return;
      }
      setDisp();
    }

    /// <summary>
    /// Every import handler follows this pattern: confirm, close logs left from a previous run, run
    /// the import, and on an exception write the error text into both logs before closing them and
    /// showing it.
    /// </summary>
    private void cmdImpTow_Click(object sender, System.EventArgs e)
    {
      if(MyMsgBox.TakNie("Czy na pewno chcesz zaimportować towary\nz folderu : " + impFolder + " ?"))
      {
        // Closes logs still open from an earlier import, so the import method can start its own
        // pair.
        CloseLog("");
        MyMsgBox.Wait("Importuję towary");
        try
        {
          impTow();
        }
        catch(Exception err)
        {
          CloseLog(err.ToString());
          MyMsgBox.Uwaga(err.Message, err.ToString());
          MyMsgBox.Wait();
          return;
        }
        CloseLog("");

        MyMsgBox.Wait();
        MyMsgBox.Mess("Import towarów zakończony");
      }
    }

    /// <summary>
    /// Runs the structure import; missing struImp.dbf throws and is reported through the catch.
    /// </summary>
    private void cmdImpStru_Click(object sender, System.EventArgs e)
    {
      if(MyMsgBox.TakNie("Czy na pewno chcesz zaimportować struktury produktów\nz folderu : " + impFolder + " ?"))
      {
        CloseLog("");
        MyMsgBox.Wait("Import struktur");
        try
        {
          impStruk();
        }
        catch(Exception err)
        {
          CloseLog(err.ToString());
          MyMsgBox.Uwaga(err.Message, err.ToString());
          MyMsgBox.Wait();
          return;
        }
        CloseLog("");

        MyMsgBox.Wait();
        MyMsgBox.Mess("Import struktur zakończony");
      }
    }

    /// <summary>
    /// Runs the operation import, which also imports machines linked to each operation; a missing
    /// operImp.dbf returns normally, so the completion message still shows.
    /// </summary>
    private void cmdImpOper_Click(object sender, EventArgs e)
    {
      if(MyMsgBox.TakNie("Czy na pewno chcesz zaimportować operacje produktów\nz folderu : " + impFolder + " ?"))
      {
        CloseLog("");
        MyMsgBox.Wait("Import struktur");
        try
        {
          impOper();
        }
        catch(Exception err)
        {
          CloseLog(err.ToString());
          MyMsgBox.Uwaga(err.Message, err.ToString());
          MyMsgBox.Wait();
          return;
        }
        CloseLog("");

        MyMsgBox.Wait();
        MyMsgBox.Mess("Import struktur zakończony");
      }
    }

    /// <summary>
    /// Arguments 0, 0 select only maszImp rows with OperId 0 and link the machines to products
    /// without an operation.
    /// </summary>
    private void cmdImpMasz_Click(object sender, EventArgs e)
    {
      if(MyMsgBox.TakNie("Czy na pewno chcesz zaimportować maszyny\nz folderu : " + impFolder + " ?"))
      {
        CloseLog("");
        MyMsgBox.Wait("Import struktur");
        try
        {
          impMaszyn(0, 0);
        }
        catch(Exception err)
        {
          CloseLog(err.ToString());
          MyMsgBox.Uwaga(err.Message, err.ToString());
          MyMsgBox.Wait();
          return;
        }
        CloseLog("");

        MyMsgBox.Wait();
        MyMsgBox.Mess("Import struktur zakończony");
      }
    }

    /// <summary>
    /// Runs the contractor import; the handler name differs from the button name, and the designer
    /// wires it to cmdImpFirm.
    /// </summary>
    private void cndImpFirm_Click(object sender, System.EventArgs e)
    {
      if(MyMsgBox.TakNie("Czy na pewno chcesz zaimportować kartoteki kontrahentów\nz folderu : " + impFolder + " ?"))
      {
        CloseLog("");
        MyMsgBox.Wait("Importuję kontrahentów");
        try
        {
          impKontrah();
        }
        catch(Exception err)
        {
          CloseLog(err.ToString());
          MyMsgBox.Uwaga(err.Message, err.ToString());
          MyMsgBox.Wait();
          return;
        }
        CloseLog("");

        MyMsgBox.Wait();
        MyMsgBox.Mess("Import kontrahentów zakończony");
      }
    }

    /// <summary>
    /// Called every few hundred rows and at the end of each import; shows a wait message, calls
    /// Db.Mag.ClearConn and forces a garbage collection.
    /// </summary>
    private void SaveSess()
    {
      MyMsgBox.Wait("Proszę czekać... Zapisuję do bazy");
      Db.Mag.ClearConn();
      GC.Collect();
    }

    /// <summary>
    /// Writes a blank line and the given text to each open log, disposes it and sets the field to
    /// null; calling it when both are null does nothing.
    /// </summary>
    private void CloseLog(String argKom)
    {
      if(log != null)
      {
        log.WriteLine();
        log.WriteLine(argKom);
        log.Dispose();
        log = null;
      }
      if(logErr != null)
      {
        logErr.WriteLine();
        logErr.WriteLine(argKom);
        logErr.Dispose();
        logErr = null;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
		
    #region Windows Form Designer generated code
		
    /// <summary>
    /// Designer layout; the labels "1." to "6." number the steps beside the buttons, and every
    /// import button starts disabled.
    /// </summary>
    private void InitializeComponent()
    {
      this.cmdMkData = new DevExpress.XtraEditors.SimpleButton();
      this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this.cmdOpen = new DevExpress.XtraEditors.SimpleButton();
      this.textEditPath = new DevExpress.XtraEditors.TextEdit();
      this.label1 = new System.Windows.Forms.Label();
      this.cmdImpTow = new DevExpress.XtraEditors.SimpleButton();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.cmdImpStru = new DevExpress.XtraEditors.SimpleButton();
      this.label5 = new System.Windows.Forms.Label();
      this.cmdImpFirm = new DevExpress.XtraEditors.SimpleButton();
      this.cmdImpOper = new DevExpress.XtraEditors.SimpleButton();
      this.cmdImpMasz = new DevExpress.XtraEditors.SimpleButton();
      this.label6 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.chkFragment = new DevExpress.XtraEditors.CheckEdit();
      ((System.ComponentModel.ISupportInitialize)(this.textEditPath.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkFragment.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // cmdMkData
      // 
      this.cmdMkData.Enabled = false;
      this.cmdMkData.Location = new System.Drawing.Point(56, 80);
      this.cmdMkData.Name = "cmdMkData";
      this.cmdMkData.Size = new System.Drawing.Size(200, 23);
      this.cmdMkData.TabIndex = 0;
      this.cmdMkData.Text = "Przygotowanie plików wymiany";
      this.cmdMkData.Click += new System.EventHandler(this.cmdMkData_Click);
      // 
      // cmdOpen
      // 
      this.cmdOpen.Location = new System.Drawing.Point(295, 24);
      this.cmdOpen.Name = "cmdOpen";
      this.cmdOpen.Size = new System.Drawing.Size(24, 23);
      this.cmdOpen.TabIndex = 4;
      this.cmdOpen.Click += new System.EventHandler(this.cmdOpen_Click);
      // 
      // textEditPath
      // 
      this.textEditPath.EditValue = "";
      this.textEditPath.Location = new System.Drawing.Point(12, 25);
      this.textEditPath.Name = "textEditPath";
      this.textEditPath.Properties.ValidateOnEnterKey = true;
      this.textEditPath.Size = new System.Drawing.Size(284, 20);
      this.textEditPath.TabIndex = 3;
      this.textEditPath.Leave += new System.EventHandler(this.textEditPath_Leave);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(9, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(79, 13);
      this.label1.TabIndex = 5;
      this.label1.Text = "Folder wymiany";
      // 
      // cmdImpTow
      // 
      this.cmdImpTow.Enabled = false;
      this.cmdImpTow.Location = new System.Drawing.Point(56, 109);
      this.cmdImpTow.Name = "cmdImpTow";
      this.cmdImpTow.Size = new System.Drawing.Size(200, 23);
      this.cmdImpTow.TabIndex = 6;
      this.cmdImpTow.Text = "Import towarów";
      this.cmdImpTow.Click += new System.EventHandler(this.cmdImpTow_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(34, 85);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(16, 13);
      this.label2.TabIndex = 7;
      this.label2.Text = "1.";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(34, 113);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(16, 13);
      this.label3.TabIndex = 8;
      this.label3.Text = "2.";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(34, 142);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(16, 13);
      this.label4.TabIndex = 10;
      this.label4.Text = "3.";
      // 
      // cmdImpStru
      // 
      this.cmdImpStru.Enabled = false;
      this.cmdImpStru.Location = new System.Drawing.Point(56, 138);
      this.cmdImpStru.Name = "cmdImpStru";
      this.cmdImpStru.Size = new System.Drawing.Size(200, 23);
      this.cmdImpStru.TabIndex = 9;
      this.cmdImpStru.Text = "Import struktur";
      this.cmdImpStru.Click += new System.EventHandler(this.cmdImpStru_Click);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(34, 171);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(16, 13);
      this.label5.TabIndex = 12;
      this.label5.Text = "4.";
      // 
      // cmdImpFirm
      // 
      this.cmdImpFirm.Enabled = false;
      this.cmdImpFirm.Location = new System.Drawing.Point(56, 225);
      this.cmdImpFirm.Name = "cmdImpFirm";
      this.cmdImpFirm.Size = new System.Drawing.Size(200, 23);
      this.cmdImpFirm.TabIndex = 11;
      this.cmdImpFirm.Text = "Import firm";
      this.cmdImpFirm.Click += new System.EventHandler(this.cndImpFirm_Click);
      // 
      // cmdImpOper
      // 
      this.cmdImpOper.Enabled = false;
      this.cmdImpOper.Location = new System.Drawing.Point(56, 167);
      this.cmdImpOper.Name = "cmdImpOper";
      this.cmdImpOper.Size = new System.Drawing.Size(200, 23);
      this.cmdImpOper.TabIndex = 13;
      this.cmdImpOper.Text = "Import operacji i powiązanych maszyn";
      this.cmdImpOper.Click += new System.EventHandler(this.cmdImpOper_Click);
      // 
      // cmdImpMasz
      // 
      this.cmdImpMasz.Enabled = false;
      this.cmdImpMasz.Location = new System.Drawing.Point(56, 196);
      this.cmdImpMasz.Name = "cmdImpMasz";
      this.cmdImpMasz.Size = new System.Drawing.Size(200, 23);
      this.cmdImpMasz.TabIndex = 14;
      this.cmdImpMasz.Text = "Import maszyn";
      this.cmdImpMasz.Click += new System.EventHandler(this.cmdImpMasz_Click);
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(34, 200);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(16, 13);
      this.label6.TabIndex = 15;
      this.label6.Text = "5.";
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(34, 229);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(16, 13);
      this.label7.TabIndex = 16;
      this.label7.Text = "6.";
      // 
      // chkFragment
      // 
      this.chkFragment.Location = new System.Drawing.Point(54, 51);
      this.chkFragment.Name = "chkFragment";
      this.chkFragment.Properties.Caption = "Import fragmentami";
      this.chkFragment.Size = new System.Drawing.Size(142, 19);
      this.chkFragment.TabIndex = 17;
      // 
      // ImpForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(329, 269);
      this.Controls.Add(this.chkFragment);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.cmdImpMasz);
      this.Controls.Add(this.cmdImpOper);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.cmdImpFirm);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.cmdImpStru);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.cmdImpTow);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.cmdOpen);
      this.Controls.Add(this.textEditPath);
      this.Controls.Add(this.cmdMkData);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ImpForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Moduł importu danych";
      ((System.ComponentModel.ISupportInitialize)(this.textEditPath.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkFragment.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
		
    #endregion

    /// <summary>
    /// Imports contractors from firmImp: counts rows, optionally narrows them to a range, then adds
    /// each row whose Symbol is not yet a contractor code.
    /// </summary>
    private void impKontrah()
    {
      log = new AppLog("IMPKH", true);
      log.WriteLine("AMADEUSZ: Import kontrahentów z plików wymiany");
      log.WriteLine(System.DateTime.Now.ToString());
      log.WriteLine();

      logErr = new AppLog("IMPTWERR", true);
      logErr.WriteLine("AMADEUSZ: Błędy importu kontrahentów z plików wymiany");
      logErr.WriteLine(System.DateTime.Now.ToString());
      logErr.WriteLine();

      if(!File.Exists(impFolder + @"towImp.dbf"))
      {
        log.WriteLine("Brak pliku towary");
        logErr.WriteLine("Brak pliku towary");
        throw new Exception("Brak pliku towary");
      }

      MyMsgBox.Wait("Proszę czekać... odczytuje firmy");

      openConn();
      OleDbCommand cmd = new OleDbCommand();
      cmd.CommandType = System.Data.CommandType.Text;
      cmd.Connection  = this.connection;
      cmd.CommandText =@"
                SELECT Count(*) AS Ile 
                FROM firmImp s
                ";
      // If the count query fails, ile stays 0, so ilDo is 0 and the loop below breaks on the first
      // row without importing anything.
      Int32 ile = 0;
      try
      {
        ile = (Int32)(cmd.ExecuteScalar());
      }
      catch{}

      Int32 ilOd = 0;
      Int32 ilDo = ile;
      if(chkFragment.Checked)
      {
        MyMsgBox.Wait();
        // Podzial receives the row count and exposes ilOd and ilDo; only Cancel with ilOd >= ilDo
        // stops the import, any other result uses the returned range.
        Podzial podzialOkno = new Podzial(ile);
        if(podzialOkno.ShowDialog(this) == DialogResult.Cancel)
        {
          if(podzialOkno.ilOd >= podzialOkno.ilDo)
          {
            log.WriteLine();
            log.WriteLine(" Odczyt firm został przerwany ");

            logErr.WriteLine();
            logErr.WriteLine(" Odczyt firm został przerwany ");

            // Returns after writing to both logs; the click handler's CloseLog then closes them.
            SaveSess();
            return;
          }
        }

        ilOd = podzialOkno.ilOd;
        ilDo = podzialOkno.ilDo;
        MyMsgBox.Wait("Proszę czekać... odczytuje firmy");
      }

      cmd.CommandText =@"
                SELECT Id,
                  Typ,
                  Symbol ,
                  NazwaSkr ,
                  Nazwa ,
                  Opis ,
                  Uwagi ,
                  Nip ,
                  Pesel ,
                  Ulica ,
                  NrDomu ,
                  NrLokalu ,
                  Miasto ,
                  KodPocz ,
                  Telefon ,
                  Fax ,
                  Bank ,
                  Konto 
                FROM firmImp  
                ";

      OleDbDataReader rd = cmd.ExecuteReader();
      // One row object serves every added contractor; each field read below is set again before
      // each AddKontrah call.
      KontrahRow row = new KontrahRow();
      Int32 ilEl = 0;
      Int32 ilMod = 0;
      Int32 ilOpis = 0;
      while(rd.Read())
      {
        ilEl++;
        // ilEl is a 1-based count of rows read, so the range is inclusive: ilOd 3 and ilDo 5
        // handle rows 3, 4 and 5, and ilOd 0 acts like 1.
        if(ilEl >= ilOd)
        {
          if(ilEl > ilDo) break;
          // A blank Symbol skips the row, but it still counts toward the range and the "read"
          // total.
          if(rd.GetValue(2).ToString().Trim().Length < 1) continue;

          MyMsgBox.Wait("Importuję kontrahentów\n(" + ilEl.ToString() + "/" + ile.ToString() + ") " + rd.GetString(2));
          log.Write(rd.GetValue(2).ToString() + " (" + rd.GetValue(0).ToString() + ")");

          // A contractor whose trimmed code already exists is logged as an error and left
          // unchanged; nothing is updated.
          if(Db.Mag.GetKhByKod(rd.GetValue(2).ToString().Trim()) > 0)
          {
            log.WriteLine(" - taki kod już istnieje");
            logErr.WriteLine(rd.GetValue(2).ToString() + " (" + rd.GetValue(0).ToString() + ") - taki kod już istnieje");
          }
          else
          {
            ilMod++;
            row.Typ = rd.GetValue(1).ToString();
            row.Symbol = rd.GetValue(2).ToString();
            row.Symbol = row.Symbol.Trim() == "" ? "KH" + rd.GetValue(0).ToString() : row.Symbol;
            row.NazwaSkr = rd.GetValue(3).ToString();
            row.Nazwa = rd.GetValue(4).ToString();
            row.Opis = rd.GetValue(5).ToString();
            row.Uwagi = rd.GetValue(6).ToString();
            row.Nip = rd.GetValue(7).ToString();
            row.Pesel = rd.GetValue(8).ToString();
            row.Ulica = rd.GetValue(9).ToString();
            row.NrDomu = rd.GetValue(10).ToString();
            row.NrLolal = rd.GetValue(11).ToString();
            row.Miasto = rd.GetValue(12).ToString();
            row.KodPocz = rd.GetValue(13).ToString();
            row.Telefon = rd.GetValue(14).ToString();
            row.Fax = rd.GetValue(15).ToString();
            row.Bank = rd.GetValue(16).ToString();
            row.Konto = rd.GetValue(17).ToString();
            Db.Mag.AddKontrah(row);

            // Every 500 added contractors SaveSess runs and the counter restarts.
            if(ilMod >= 500)
            {
              ilMod = 0;
              this.SaveSess();
            }
            log.WriteLine();
            ilOpis++;
          }
        }
      }
      rd.Close();

      log.WriteLine("");
      logErr.WriteLine("");
      // After a range break ilEl is one past ilDo, because the row that ended the loop was
      // counted; ilOpis counts only added contractors.
      log.WriteLine(" Odczytałem " + ilEl.ToString() + " kontrahentów, dodałem " + ilOpis.ToString());
      logErr.WriteLine(" Odczytałem " + ilEl.ToString() + " kontrahentów, dodałem " + ilOpis.ToString());
      MyMsgBox.Mess(" Odczytałem " + ilEl.ToString() + " kontrahentów, dodałem " + ilOpis.ToString());
      log.Dispose();
      connection.Close();
      SaveSess();
    }

    /// <summary>
    /// Imports product structures: for each product block it sets the product up with a department
    /// and variant, then creates or updates one XpoSkladniki per component row under that variant.
    /// </summary>
    private void impStruk()
    {
      SaveSess();

      log = new AppLog("IMPSTR", true);
      log.WriteLine("AMADEUSZ: Import struktur z plików wymiany");
      log.WriteLine(System.DateTime.Now.ToString());
      log.WriteLine();

      logErr = new AppLog("IMPSTRERR", true);
      logErr.WriteLine("AMADEUSZ: Błędy importu struktur z plików wymiany");
      logErr.WriteLine(System.DateTime.Now.ToString());
      logErr.WriteLine();

      // A missing file throws, so the click handler reports it as an error.
      if(!File.Exists(impFolder + @"struImp.dbf"))
      {
        log.WriteLine("Brak pliku struImp");
        logErr.WriteLine("Brak pliku struImp");
        log.Dispose();
        throw new Exception("Brak pliku struImp");
      }

      openConn();
      MyMsgBox.Wait("Proszę czekać... odczytuje struktury");

      OleDbCommand cmd = new OleDbCommand();
      cmd.CommandType = System.Data.CommandType.Text;
      cmd.Connection  = this.connection;
      cmd.CommandText =@"
                SELECT Count(*) AS Ile 
                FROM struImp s
                ";
      Int32 ile = 0;
      try
      {
        ile = (Int32)(cmd.ExecuteScalar());
      }
      catch{}

      Int32 ilOd = 0;
      Int32 ilDo = ile;
      if(chkFragment.Checked)
      {
        MyMsgBox.Wait();
        Podzial podzialOkno = new Podzial(ile);
        if(podzialOkno.ShowDialog(this) == DialogResult.Cancel)
        {
          if(podzialOkno.ilOd >= podzialOkno.ilDo)
          {
            log.WriteLine();
            log.WriteLine(" Odczyt struktur został przerwany ");

            logErr.WriteLine();
            logErr.WriteLine(" Odczyt struktur został przerwany ");

            SaveSess();
            return;
          }
        }

        ilOd = podzialOkno.ilOd;
        ilDo = podzialOkno.ilDo;
        MyMsgBox.Wait("Proszę czekać... odczytuje struktury");
      }

      // DISTINCT drops identical duplicate rows, and ORDER BY Produkt keeps each product's rows
      // together, which the change test on lastProdSymb below depends on.
      cmd.CommandText =@"
                SELECT  DISTINCT 
                        s.Produkt, 
                        s.Skladnik, 
                        s.Odpad, 
                        s.IloscN, 
                        s.IloscB, 
                        s.OdpadMt,
                        s.Wariant,
                        s.PmSymbol,
                        s.PmNazwa,
                        s.PmNumer,                        
                        s.Kolejnosc
                FROM struImp s                
                ORDER BY s.Produkt
                ";

      // CloseConnection means closing this reader also closes the shared connection.
      OleDbDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
      decimal iN, iB, odpad;
      Int32 idProd;
      Int32 idSkl;
      Int32 idOdp;
      String lastProdSymb = "";
      String prodSymb = "";
      String sklSymb = "";
      String odpaSymb = "";
      String oddzStr = "";
      String wariant = "";
      String pmSymbol = "";
      String pmNazwa = "";
      Int32 pmNr = 0;
      Int32 kolej = 0;

      XpoTowView prXpo = null;
      XpoTowary prodXpo = null;
      XpoTowary sklXpo = null;
      XpoTowary odpXpo = null;
      XpoSkladniki sklXpoStr = null;
      XpoWarianty pWariant = null;

      Int32 ilEl = 0;
      Int32 ilMod = 0;
      Int32 ilZap = 0;
      while(dr.Read())
      {
        ilEl++;
        // Here ilMod counts every row read, not only saved ones, so SaveSess runs every 100 rows
        // read.
        ilMod++;
        if(ilEl >= ilOd)
        {
          if(ilEl > ilDo) break;
          MyMsgBox.Wait("Importuję struktury\n(" + ilEl.ToString() + "/" + ile.ToString() + ") - ( " + dr.GetValue(0).ToString() + " ) - " + dr.GetValue(1).ToString());
          prodSymb = dr.GetValue(0).ToString().Trim();
          oddzStr = dr.GetValue(6).ToString().Trim();
          // Null department columns become empty strings, which GetPm turns into the default IMP /
          // Import department.
          pmSymbol = dr.IsDBNull(7) ? "" : dr.GetString(7);
          pmNazwa = dr.IsDBNull(8) ? "" : dr.GetString(8);
          pmNr = dr.IsDBNull(9) ? 0 : Int32.Parse(dr.GetValue(9).ToString());

          kolej = 0;
          // A null or blank Kolejnosc leaves the order at 0.
          if(!dr.IsDBNull(10) && !String.IsNullOrEmpty(dr.GetValue(10).ToString()))
            kolej = dr.IsDBNull(10) ? 0 : Int32.Parse(dr.GetValue(10).ToString());

          // A product block starts when the symbol changes or no product is loaded yet. When the
          // lookup fails, lastProdSymb keeps its old value, so each row of that product retries
          // and is logged.
          if(prodXpo == null || prodSymb != lastProdSymb)
          {
            log.Write("Produkt - " + prodSymb + "Wariant : " + (oddzStr == "" ? "Import" : oddzStr));

            idProd = Db.Mag.GetTowByKod(prodSymb);
            if(idProd == 0)
            {
              log.WriteLine(" - nie znaleziono takiego produktu w bazie magazynowej");
              logErr.WriteLine("Produkt - " + dr.GetValue(0).ToString() + " - nie znaleziono takiego produktu w bazie magazynowej");
              continue;
            }
            // The view is found by warehouse id; its Towar is the XpoTowary object that gets
            // edited.
            prXpo = (XpoTowView)Session.DefaultSession.FindObject(typeof(XpoTowView), new BinaryOperator("TowId", idProd));
            if(prXpo == null)
            {
              log.WriteLine(" - nie znaleziono takiego produktu w bazie magazynowej");
              logErr.WriteLine("Produkt - (" + dr.GetValue(0).ToString() + ") " + dr.GetString(1) +  " - nie znaleziono takiego produktu w bazie magazynowej");
              continue;
            }
            prodXpo = prXpo.Towar;
            prXpo = null;
            pWariant = null;
            pWariant = GetWariant(prodXpo, oddzStr);

            // Every product block marks the goods as a product and sets its department from this
            // row's Pm columns, creating the department if needed.
            prodXpo.TypSkladnika = "P";
            prodXpo.Wydzial = GetPm(pmSymbol, pmNazwa, pmNr);
            if(pWariant == null)
            {
              logErr.WriteLine("Produkt - " + dr.GetValue(0).ToString() + " - błąd przypisania wariantu");
              log.WriteLine(" - błąd przypisania wariantu");
              continue;
            }
            prodXpo.Save();
            
            lastProdSymb = prodSymb;
            wariant = oddzStr;
            log.WriteLine("Składniki:");
          }
          else if(oddzStr != "" && oddzStr != wariant)
          {
            log.Write("Produkt - " + prodSymb + "Wariant : " + (oddzStr == "" ? "Import" : oddzStr));
            pWariant = null;
            pWariant = GetWariant(prodXpo, oddzStr);
            if(pWariant == null)
            {
              logErr.WriteLine("Produkt - " + dr.GetValue(0).ToString() + " - błąd przypisania wariantu");
              log.WriteLine(" - błąd przypisania wariantu");
              continue;
            }
            wariant = oddzStr;
            log.WriteLine("Składniki:");
          }

          sklSymb = dr.GetValue(1).ToString().Trim();
          // A row naming the product as its own component is skipped.
          if(sklSymb == prodSymb)
          {
            continue;
          }

          // Column IloscN is held in iB and written to IloscNetto; column IloscB is held in iN and
          // written to Ilosc.
          iB = System.Convert.ToDecimal(dr.GetValue(3));
          iN = System.Convert.ToDecimal(dr.GetValue(4));
          odpaSymb = dr.GetValue(2).ToString().Trim();
          // An OdpadMt value that does not parse counts as zero waste.
          if(!Decimal.TryParse(dr.GetValue(5).ToString(), out odpad))
            odpad = 0;
          log.Write("  -  " + sklSymb + iB.ToString() + "/" + iN.ToString() + ", " + odpaSymb + " " + odpad.ToString());

          idSkl = Db.Mag.GetTowByKod(sklSymb);
          if(idSkl == 0)
          {
            logErr.WriteLine("Produkt - (" + dr.GetValue(0).ToString() + ") " + dr.GetString(1));
            logErr.WriteLine("  -  " + sklSymb + " " + iB.ToString() + "/" + iN.ToString() + ", " + odpaSymb + " " + odpad.ToString());
            logErr.WriteLine(" - brak takiego składnika w systemie magazynowym");

            log.WriteLine(" - brak takiego składnika w systemie magazynowym");
            continue;
          }

          // A waste code must exist in the warehouse or the whole row is skipped; if it has no XPO
          // record yet, one is created as a material ("M") and filled from the warehouse.
          if(odpaSymb != "")
          {
            idOdp = Db.Mag.GetTowByKod(odpaSymb);
            if(idOdp == 0)
            {
              logErr.WriteLine("Produkt - (" + dr.GetValue(0).ToString() + ") " + dr.GetString(1));
              logErr.WriteLine(" - brak takiego odpadu w systemie magazynowym");
              log.WriteLine(" - brak takiego odpadu w systemie magazynowym");
              continue;
            }
            odpXpo = (XpoTowary)Session.DefaultSession.FindObject(typeof(XpoTowary), new BinaryOperator("TowId", idOdp));
            if(odpXpo == null)
            {
              odpXpo = new XpoTowary();
              odpXpo.TowId = idOdp;
              odpXpo.TypSkladnika = "M";
              odpXpo.ZaladujDaneZMagazynu();
              odpXpo.Save();
            }
          }
          else
          {
            // With no waste code, the amount and reference are cleared so the previous row's waste
            // does not carry over.
            idOdp = 0;
            odpad = 0m;
            odpXpo = null;
          }

          prXpo = (XpoTowView)Session.DefaultSession.FindObject(typeof(XpoTowView), new BinaryOperator("TowId", idSkl));
          if(prXpo == null)
          {
            log.WriteLine(" - nie znaleziono takiego składnika w bazie magazynowej");
            logErr.WriteLine("Produkt - (" + dr.GetValue(0).ToString() + ") " + dr.GetString(1) +  " - nie znaleziono takiego składnika w bazie magazynowej");
            continue;
          }
          sklXpo = prXpo.Towar;
          prXpo = null;

          // oddzStr is reused here for the component's type; it is read again from the Wariant
          // column before the next row uses it.
          oddzStr = sklXpo.TypSkladnika;

          // The link is looked up by variant and component, so re-importing the same pair updates
          // its amounts instead of adding a duplicate.
          sklXpoStr = (XpoSkladniki)Session.DefaultSession.FindObject(typeof(XpoSkladniki), new GroupOperator(
            new BinaryOperator("ParentWariant", pWariant),
            new BinaryOperator("Skladnik", sklXpo)));
          if(sklXpoStr == null)
          {
            sklXpoStr = new XpoSkladniki();
            sklXpoStr.Skladnik = sklXpo;
            sklXpoStr.Save();

            pWariant.Skladniki.Add(sklXpoStr);
            pWariant.Save();
          }

          // A component that is itself a product is tied to its default variant, which GetWariant
          // may create as "Import"; other components get no variant.
          if(oddzStr == "P")
          {
            sklXpoStr.WariantSkladnika = GetWariant(sklXpo, "");
          }
          else
          {
            sklXpoStr.WariantSkladnika = null;
          }

          sklXpoStr.Ilosc = iN;
          sklXpoStr.IloscNetto = iB;
          sklXpoStr.OdpadIlosc = odpad;
          sklXpoStr.Odpad = odpXpo;
          // Units are cut to 10 characters: a unit of 12 characters keeps its first 10.
          sklXpoStr.Jednostka = sklXpo.Jednostka.Length > 10 ? sklXpo.Jednostka.Remove(10) : sklXpo.Jednostka;
          sklXpoStr.Kolejnosc = kolej;
          sklXpoStr.Save();
          sklXpoStr = null;
          sklXpo = null;
          log.WriteLine();
          if(ilMod >= 100)
          {
            ilMod = 0;
            this.SaveSess();
          }
          ilZap++;
        }
      }
      log.WriteLine();
      log.WriteLine(" Odczytałem " + ilEl.ToString() + " składników, zapisałem " + ilZap.ToString());
      logErr.WriteLine();
      logErr.WriteLine(" Odczytałem " + ilEl.ToString() + " składników, zapisałem " + ilZap.ToString());
      MyMsgBox.Mess(" Odczytałem " + ilEl.ToString() + " składników, zapisałem " + ilZap.ToString());

      // Closing the reader already closed the connection because of CloseConnection.
      dr.Close();
      connection.Close();
      SaveSess();
    }

    /// <summary>
    /// Imports operations per product into one unit of work and, for each row with an OperId and a
    /// product link, imports that operation's machines through impMaszyn.
    /// </summary>
    private void impOper()
    {
      SaveSess();

      #region Plik wymiany
      log = new AppLog("IMPOPER", true);
      log.WriteLine("AMADEUSZ: Import operacji z plików wymiany");
      log.WriteLine(System.DateTime.Now.ToString());
      log.WriteLine();

      logErr = new AppLog("IMPOPERERR", true);
      logErr.WriteLine("AMADEUSZ: Błędy importu operacji z plików wymiany");
      logErr.WriteLine(System.DateTime.Now.ToString());
      logErr.WriteLine();

      if(!File.Exists(impFolder + @"operImp.dbf"))
      {
        log.WriteLine("Brak pliku operImp");
        logErr.WriteLine("Brak pliku operImp");
        log.Dispose();
        // Returns without throwing, so the handler still shows its completion message.
        return;
      }
      #endregion

      openConn();
      MyMsgBox.Wait("Proszę czekać... odczytuje operacje");

      OleDbCommand cmd = new OleDbCommand();
      cmd.CommandType = System.Data.CommandType.Text;
      cmd.Connection  = this.connection;
      cmd.CommandText =@"
                SELECT Count(*) AS Ile 
                FROM operImp s
                ";
      Int32 ile = 0;
      try
      {
        ile = (Int32)(cmd.ExecuteScalar());
      }
      catch{}

      Int32 ilOd = 0;
      Int32 ilDo = ile;
      if(chkFragment.Checked)
      {
        MyMsgBox.Wait();
        Podzial podzialOkno = new Podzial(ile);
        if(podzialOkno.ShowDialog(this) == DialogResult.Cancel)
        {
          if(podzialOkno.ilOd >= podzialOkno.ilDo)
          {
            log.WriteLine();
            log.WriteLine(" Odczyt operacji został przerwany ");

            logErr.WriteLine();
            logErr.WriteLine(" Odczyt operacji został przerwany ");

            SaveSess();
            return;
          }
        }

        ilOd = podzialOkno.ilOd;
        ilDo = podzialOkno.ilDo;
        MyMsgBox.Wait("Proszę czekać... odczytuje operacje");
      }

      cmd.CommandText =@"
          SELECT  DISTINCT 
                  s.Produkt, 
                  s.NrOper, 
                  s.Kolejnosc, 
                  s.Symbol, 
                  s.Nazwa, 
                  s.Ilosc,
                  s.Tpz,
                  s.Tj,
                  s.StawGodz,
                  s.StawAkor,
                  s.Opis ,
                  s.Uwagi,
									s.OperId 
          FROM operImp s
          ORDER BY s.Produkt, s.NrOper, s.Symbol
                ";

      OleDbDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
      Int32 ilEl, ilMod, ilZap;
      ilEl = ilMod = ilZap = 0;
      String prodSymb = "";
      Int32 idPrXpo = 0;
      // One UnitOfWork for the whole loop, committed after it and before machines are imported
      // for a linked operation. An exception discards the changes made since the last commit.
      using(UnitOfWork unitOfWork = new UnitOfWork())
      {
        while(dr.Read())
        {
          ilEl++;
          ilMod++;
          if(ilEl >= ilOd)
          {
            if(ilEl > ilDo) break;
            MyMsgBox.Wait("Importuję operacje\n(" + ilEl.ToString() + "/" + ile.ToString() + ") - ( " + dr.GetValue(0).ToString() + " ) - " + dr.GetValue(1).ToString());

            String p = dr.GetValue(0).ToString().Trim();
            String npr = dr.GetValue(1).ToString().Trim();
            // Convert.ToInt32 and Convert.ToDecimal throw on blank text, so an empty numeric field
            // ends the whole import through the handler's catch.
            Int32 nop = Convert.ToInt32(dr.GetValue(2).ToString());
            String s = dr.GetValue(3).ToString().Trim();
            String n = dr.GetValue(4).ToString().Trim();
            Decimal w = Convert.ToDecimal(dr.GetValue(5).ToString());
            Decimal tpz = Convert.ToDecimal(dr.GetValue(6).ToString());
            Decimal tj = Convert.ToDecimal(dr.GetValue(7).ToString());
            Decimal sg = Convert.ToDecimal(dr.GetValue(8).ToString());
            Decimal sa = Convert.ToDecimal(dr.GetValue(9).ToString());
            String o = dr.GetValue(10).ToString().Trim();
            String u = dr.GetValue(11).ToString().Trim();
            Int32 operId = Convert.ToInt32(dr.GetValue(12).ToString());
						    
            // Stays null when the product is not found, which also skips the machine import for
            // this row.
            XpoTowarOperacje xPRI = null;

            // The product is looked up only when the symbol changes; the ORDER BY groups rows by
            // Produkt.
            if(!p.Equals(prodSymb))
            {
              log.Write("Produkt - " + p.ToString());
              #region Szukanie produktu
              // Only goods marked as products ("P") match, which impTow (type P) or impStruk sets.
              XpoTowView prW = (XpoTowView)unitOfWork.FindObject(typeof(XpoTowView), new GroupOperator(
                new BinaryOperator("Kod",p),
                new BinaryOperator("TypSkladnika","P")
                ));
              if(prW == null)
              {
                log.WriteLine(" - nie znaleziono takiego produktu w bazie magazynowej");
                logErr.WriteLine("Produkt - " + dr.GetValue(0).ToString() + " - nie znaleziono takiego produktu w bazie magazynowej");
                idPrXpo = 0;
              }
              else
              {
                // LocalId is used when non-zero, otherwise the Towar's Oid; the value is used
                // below as the XpoTowary key.
                if(prW.LocalId != 0)
                  idPrXpo = prW.LocalId;
                else
                  idPrXpo = prW.Towar.Oid;
              }

              prodSymb = p;
              log.WriteLine("Operacje:");
              #endregion
            }

            #region Operacja
            log.Write("  -  " + s);
            // Operations are shared by Symbol across products; Nazwa is set only when the
            // operation is created, so a different later name is ignored.
            XpoOperacje xOp = (XpoOperacje)unitOfWork.FindObject(typeof(XpoOperacje), new BinaryOperator("Symbol", s));
            if(xOp == null)
            {
              log.Write(" - dodanie operacji");
              xOp = new XpoOperacje(unitOfWork);
              xOp.Symbol = s.ToString();
              xOp.Nazwa = n.ToString();
              xOp.Save();
            }
            #endregion

            #region Dodaj operację do produktu
            if(idPrXpo > 0)
            {
              // A product link is identified by product, operation and NrOper, so the same
              // operation under two numbers gives two links.
              xPRI = (XpoTowarOperacje) unitOfWork.FindObject(typeof(XpoTowarOperacje), new GroupOperator( 
                new BinaryOperator("Towar.Oid",idPrXpo), 
                new BinaryOperator("Operacja",xOp),
                new BinaryOperator("NrOperacji",npr)));

              if(xPRI == null)
              {
                log.Write(" - dodanie połaczenia do produktu");
                xPRI = new XpoTowarOperacje(unitOfWork, xOp);
                xPRI.Towar = unitOfWork.GetObjectByKey<XpoTowary>(idPrXpo);
                xPRI.Operacja = xOp;
                xPRI.NrOperacji = npr;
              }

              if(xPRI != null)
              {
                // The timing, rate and text fields are overwritten on every row, both for new and
                // for existing links.
                xPRI.Ilosc = w;
                xPRI.Tpz = tpz;
                xPRI.Tj = tj;
                xPRI.Opis = o;
                xPRI.Uwagi = u;
                xPRI.StawkaAkord = sa;
                xPRI.StawkaGodz = sg;
                xPRI.Save();
              }
            }

						// Committed first so the link has its key saved before impMaszyn, which
						// uses its own units of work, loads it by xPRI.Oid.
						if(operId > 0 && xPRI != null) 
						{
							unitOfWork.CommitChanges();
							impMaszyn(operId, xPRI.Oid);
						}

            #endregion

            log.WriteLine();
            if(ilMod >= 100)
            {
              ilMod = 0;
              // Clears the default session's cache; changes held in unitOfWork stay pending until
              // the next commit.
              Session.DefaultSession.DropCache();
              SaveSess();
            }
            ilZap++;
          }
        }
        unitOfWork.CommitChanges();
        unitOfWork.DropCache();
      } // Using

      log.WriteLine();
      log.WriteLine(" Odczytałem " + ilEl.ToString() + " operacji, zapisałem " + ilZap.ToString());
      logErr.WriteLine();
      logErr.WriteLine(" Odczytałem " + ilEl.ToString() + " operacji, zapisałem " + ilZap.ToString());
      MyMsgBox.Mess(" Odczytałem " + ilEl.ToString() + " operacji, zapisałem " + ilZap.ToString());

      dr.Close();
      connection.Close();
      // Nulling the field makes the next openConn create a fresh connection object.
      connection = null;
      SaveSess();
    }

		/// <summary>
		/// argSrcOperId picks the maszImp rows with that OperId (0 means unlinked machines);
		/// argOperId is the XpoTowarOperacje key to attach them to, 0 meaning no operation.
		/// </summary>
		private void impMaszyn(Int32 argSrcOperId, Int32 argOperId)
		{
      SaveSess();

      #region Plik wymiany
			// Run standalone, or with no logs open, it starts its own log pair; called from
			// impOper it writes into impOper's logs.
			if(argSrcOperId == 0 || log == null || logErr == null) 
			{
				log = new AppLog("IMPMASZ", true);
				log.WriteLine("AMADEUSZ: Import niepowiązanych maszyn z plików wymiany");
				log.WriteLine(System.DateTime.Now.ToString());
				log.WriteLine();

				logErr = new AppLog("IMPMASZERR", true);
				logErr.WriteLine("AMADEUSZ: Błędy importu niepowiązanych maszyn z plików wymiany");
				logErr.WriteLine(System.DateTime.Now.ToString());
				logErr.WriteLine();
			}

			log.WriteLine("Import maszyn z plików wymiany " + (argSrcOperId > 0 ? "dla operacji " + argSrcOperId.ToString() : "niepowiązanych z operacjami"));
			log.WriteLine("Import maszyn z plików wymiany " + (argSrcOperId > 0 ? "dla operacji " + argSrcOperId.ToString() : "niepowiązanych z operacjami"));

			if(!File.Exists(impFolder + @"maszImp.dbf"))
			{
				log.WriteLine("Brak pliku maszImp");
				logErr.WriteLine("Brak pliku maszImp");
				// The log is disposed only in a standalone run, so impOper's log stays open for
				// its remaining rows.
				if(argSrcOperId == 0) log.Dispose();
				return;
			}
			#endregion

			// openConn closes an existing connection first, so it runs only when none is open.
			// Called from impOper, the connection is reused while impOper's reader is still open
			// on it.
			if(connection == null || connection.State != ConnectionState.Open)
				openConn();
			MyMsgBox.Wait("Proszę czekać... odczytuje maszyny");

			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandType = System.Data.CommandType.Text;
			cmd.Connection  = this.connection;
			// The operation id is formatted into the SQL as an integer.
			cmd.CommandText =String.Format(@"
                SELECT Count(*) AS Ile 
                FROM maszImp s
								WHERE OperId = {0}
                ", argSrcOperId);
			Int32 ile = 0;
			try
			{
				ile = (Int32)(cmd.ExecuteScalar());
			}
			catch{}

			Int32 ilOd = 0;
			Int32 ilDo = ile;
      // A linked operation always reads all its machine rows; the range dialog appears only in a
      // standalone run.
      if(chkFragment.Checked && argSrcOperId == 0)
			{
				MyMsgBox.Wait();
				Podzial podzialOkno = new Podzial(ile);
				if(podzialOkno.ShowDialog(this) == DialogResult.Cancel)
				{
					if(podzialOkno.ilOd >= podzialOkno.ilDo)
					{
						log.WriteLine();
						log.WriteLine(" Odczyt maszyn został przerwany ");

						logErr.WriteLine();
						logErr.WriteLine(" Odczyt maszyn został przerwany ");

						SaveSess();
						return;
					}
				}

				ilOd = podzialOkno.ilOd;
				ilDo = podzialOkno.ilDo;
				MyMsgBox.Wait("Proszę czekać... odczytuje maszyny");
			}

			cmd.CommandText =String.Format(@"
          SELECT  DISTINCT 
                  s.Produkt, 
                  s.Kolejnosc, 
                  s.Symbol, 
                  s.Nazwa, 
                  s.KosztGodz,
                  s.Opis,
									s.Tj,
									s.Tpz,
									s.Ilosc,
									s.Stanowisko
          FROM maszImp s
					WHERE OperId = {0}
          ORDER BY s.Produkt
                ", argSrcOperId);

			OleDbDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
			Int32 ilEl, ilMod, ilZap;
			ilEl = ilMod = ilZap = 0;
			// Local to each call, so the first row of every call repeats the product lookup.
			String prodSymb = "";
			Int32 towId = 0;
			while(dr.Read())
			{
				ilEl++;
				ilMod++;
				if(ilEl >= ilOd)
				{
					if(ilEl > ilDo) break;
					MyMsgBox.Wait("Importuję maszyny\n(" + ilEl.ToString() + "/" + ile.ToString() + ") - ( " + dr.GetValue(0).ToString() + " ) - " + dr.GetValue(1).ToString());

					String prodSymbN = dr.GetValue(0).ToString().Trim();
					Int32 kolejn = Convert.ToInt32(dr.GetValue(1).ToString());
					String s = dr.GetValue(2).ToString().Trim();
					String n = dr.GetValue(3).ToString().Trim();
					Decimal kg = Convert.ToDecimal(dr.GetValue(4).ToString());
					String o = dr.GetValue(5).ToString().Trim();
					Decimal tj = Convert.ToDecimal(dr.GetValue(6).ToString());
					Decimal tpz = Convert.ToDecimal(dr.GetValue(7).ToString());
					Decimal il = Convert.ToDecimal(dr.GetValue(8).ToString());
					String st = dr.GetValue(9).ToString().Trim();
			    // One unit of work per row, committed at the end of the row; an exception loses
			    // only the current row's changes.
			    using(UnitOfWork unitOfWork = new UnitOfWork())
					{

						#region Dodaj do słownika
						if(!prodSymbN.Equals(prodSymb))
						{
							log.Write("Produkt - " + prodSymbN.ToString());
							XpoTowView prW = (XpoTowView)unitOfWork.FindObject(typeof(XpoTowView), new GroupOperator(
								new BinaryOperator("Kod",prodSymbN),
								new BinaryOperator("TypSkladnika","P")
								));

							if(prW == null)
							{
								log.WriteLine(" - nie znaleziono takiego produktu w bazie magazynowej");
								logErr.WriteLine("Produkt - " + dr.GetValue(0).ToString() + " - nie znaleziono takiego produktu w bazie magazynowej");
								towId = 0;
							}
							else
							{
								if(prW.LocalId != 0)
									towId = prW.LocalId;
								else
									towId = prW.Towar.Oid;
							}

							prodSymb = prodSymbN;
							log.WriteLine("Maszyny:");
						}
						log.Write("  -  " + s);

						// Machines are shared by Symbol; name, description and hourly cost are set
						// only when the machine is created.
						XpoMaszyny xMa = (XpoMaszyny)unitOfWork.FindObject(typeof(XpoMaszyny), new BinaryOperator("Symbol", s));
						if(xMa == null)
						{
							log.Write(" - dodanie maszyny do słownika");
							xMa = new XpoMaszyny(unitOfWork);
							xMa.Symbol = s;
							xMa.Nazwa = n;
							xMa.Opis  = o;
							xMa.KosztGodz = kg;
							xMa.Save();
						}
						#endregion

						#region Dodaj do produktu
						if(towId > 0)
						{
							XpoTowarMaszyny xPrMa = null;
							// With an operation, the link is matched on that operation; without
							// one, only links whose Operacja is null match.
							if(argOperId > 0)
								xPrMa = (XpoTowarMaszyny)unitOfWork.FindObject(typeof(XpoTowarMaszyny), new GroupOperator( 
									new BinaryOperator("Towar.Oid",towId), 
									new BinaryOperator("Operacja.Oid", argOperId),
									new BinaryOperator("Maszyna",xMa)));
							else
								xPrMa = (XpoTowarMaszyny)unitOfWork.FindObject(typeof(XpoTowarMaszyny), new GroupOperator( 
									new BinaryOperator("Towar.Oid",towId), 
									new NullOperator("Operacja"),
									new BinaryOperator("Maszyna",xMa)));

							// Tj, Tpz, Ilosc and Stanowisko are set only on a new link; an
							// existing link gets only Kolejnosc updated below.
							if(xPrMa == null)
							{
								log.Write(" - dodanie połaczenia do produktu");
                XpoTowary xPr = unitOfWork.GetObjectByKey<XpoTowary>(towId);
								xPrMa = new XpoTowarMaszyny(unitOfWork);
								xPrMa.Towar = xPr;
								xPrMa.Maszyna = xMa;
								xPrMa.Tj = tj;
								xPrMa.Tpz = tpz;
								xPrMa.Ilosc = il;
								xPrMa.Stanowisko = st;
								if(argOperId > 0)
									xPrMa.Operacja = unitOfWork.GetObjectByKey<XpoTowarOperacje>(argOperId);
							}
							if(xPrMa != null) 
							{
								xPrMa.Kolejnosc = kolejn;
								xPrMa.Save();
							}
						}
						#endregion

						unitOfWork.CommitChanges();
						unitOfWork.DropCache();
					} // Using
					log.WriteLine();
					if(ilMod >= 100)
					{
						ilMod = 0;
						this.SaveSess();
					}
					ilZap++;
				}
			}
			log.WriteLine();
			log.WriteLine(" Odczytałem " + ilEl.ToString() + " maszyn, zapisałem " + ilZap.ToString());
			logErr.WriteLine();
			logErr.WriteLine(" Odczytałem " + ilEl.ToString() + " maszyn, zapisałem " + ilZap.ToString());
			SaveSess();
		}
    /// <summary>
    /// Default department with symbol IMP and name Import, numbered automatically.
    /// </summary>
    private XpoWydzialy GetPm()
    {
      return GetPm("IMP", "Import", 0);
    }

    /// <summary>
    /// Zwraca wydział
    /// </summary>
    private XpoWydzialy GetPm(String argSymbol, String argNazwa , Int32 argNr)
    {
      // Empty values fall back to IMP / Import, so rows without department columns share one
      // department.
      if(argSymbol == "") argSymbol = "IMP";
      if(argNazwa == "") argNazwa = "Import";

      WydzialySerwis srw = new WydzialySerwis();
      XpoWydzialy wydzialXpo = (XpoWydzialy)Session.DefaultSession.FindObject(
        typeof(XpoWydzialy), new BinaryOperator("Symbol", argSymbol));
      if(wydzialXpo == null)
      {
        wydzialXpo =  new XpoWydzialy();
        wydzialXpo.Nazwa = argNazwa;
        wydzialXpo.Symbol = argSymbol;
        if(argNr > 0)
        {
          wydzialXpo.Numer = argNr;
          wydzialXpo.Kolejnosc = argNr;
        }
        else
        {
          XPCollection kolWy = new XPCollection(typeof(XpoWydzialy), new BinaryOperator("Numer", 0, BinaryOperatorType.Greater), new SortProperty("Numer", DevExpress.Xpo.DB.SortingDirection.Ascending));
          Int32 kol = 1;
          foreach(XpoWydzialy wy in kolWy)
          {
            // Stops when a number repeats; otherwise kol ends one past the largest number.
            if(kol > wy.Numer)
              break;
            kol = wy.Numer + 1;
          }
          wydzialXpo.Numer = kol;
          argNr = kol;
        }
        wydzialXpo.Kolejnosc = argNr;
        srw.Zapisz(wydzialXpo);
        // Uses the shared log, so a log must already be open when a department is created.
        log.WriteLine("Dodany wydział " + argSymbol);
      }

      return wydzialXpo;
    }

    /// <summary>
    /// Zwraca wariant o nazwie lub jak brak to pierwszy
    /// </summary>
    private Alrizo.Baza.Tabele.XpoWarianty GetWariant(XpoTowary argTow, String argNazwa)
    {
      XpoWarianty warinat = null;
      if(argNazwa == "")
      {
        warinat = (XpoWarianty)Session.DefaultSession.FindObject(typeof(XpoWarianty), new GroupOperator(
                  new BinaryOperator("Nazwa", "Import"),
                  new BinaryOperator("Produkt", argTow)));
        if(warinat == null)
        {
          warinat = (XpoWarianty)Session.DefaultSession.FindObject(typeof(XpoWarianty), new BinaryOperator("Produkt", argTow));
          if(warinat == null)
          {
            warinat = new XpoWarianty();
            warinat.Nazwa = "Import";
            // The variant is added to the product's collection and given the product, so both
            // sides of the association are set.
            argTow.Warianty.Add(warinat);
            warinat.Produkt = argTow;
            warinat.Save();
          }
        }
      }
      else
      {
        warinat = (XpoWarianty)Session.DefaultSession.FindObject(typeof(XpoWarianty), new GroupOperator(
                  new BinaryOperator("Nazwa", argNazwa),
                  new BinaryOperator("Produkt", argTow)));
        if(warinat == null)
        {
          warinat = (XpoWarianty)Session.DefaultSession.FindObject(typeof(XpoWarianty), new GroupOperator(
                  new BinaryOperator("Nazwa", "Import"),
                  new BinaryOperator("Produkt", argTow)));
          if(warinat == null)
          {
            warinat = new XpoWarianty();
          }
          warinat.Nazwa = argNazwa;
          argTow.Warianty.Add(warinat);
          warinat.Produkt = argTow;
          warinat.Save();
        }
      }
      return warinat;
    }

    /// <summary>
    /// Imports goods from towImp whose trimmed Typ is blank, M, P, O or U; other types are neither
    /// counted nor read.
    /// </summary>
    private void impTow()
    {
      log = new AppLog("IMPTW", true);
      log.WriteLine("AMADEUSZ: Import towarów z plików wymiany");
      log.WriteLine(System.DateTime.Now.ToString());
      log.WriteLine();

      logErr = new AppLog("IMPTWERR", true);
      logErr.WriteLine("AMADEUSZ: Błędy importu towarów z plików wymiany");
      logErr.WriteLine(System.DateTime.Now.ToString());
      logErr.WriteLine();

      if(!File.Exists(impFolder + @"towImp.dbf"))
      {
        log.WriteLine("Brak pliku towary");
        logErr.WriteLine("Brak pliku towary");
        throw new Exception("Brak pliku towary");
      }

      MyMsgBox.Wait("Proszę czekać... odczytuje towary");

      openConn();
      OleDbCommand cmd = new OleDbCommand();
      cmd.CommandType = System.Data.CommandType.Text;
      cmd.Connection  = this.connection;
      cmd.CommandText =@"
                SELECT Count(Id) AS Ile 
                FROM towImp  
                WHERE Trim(Typ) IN ('','M','P','O','U')
                ";
      Int32 ile = 0;
      try
      {
        ile = (Int32)(cmd.ExecuteScalar());
      }
      catch{}

      Int32 ilOd = 0;
      Int32 ilDo = ile;
      if(chkFragment.Checked)
      {
        MyMsgBox.Wait();
        Podzial podzialOkno = new Podzial(ile);
        if(podzialOkno.ShowDialog(this) == DialogResult.Cancel)
        {
          if(podzialOkno.ilOd >= podzialOkno.ilDo)
          {
            log.WriteLine();
            log.WriteLine(" Odczyt towarów został przerwany ");

            logErr.WriteLine();
            logErr.WriteLine(" Odczyt towarów został przerwany ");

            SaveSess();
            return;
          }
        }

        ilOd = podzialOkno.ilOd;
        ilDo = podzialOkno.ilDo;
        MyMsgBox.Wait("Proszę czekać... odczytuje towary");
      }

      cmd.CommandText =@"
                SELECT Id, 
                    Typ,
                    Symbol,
                    Nazwa,
                    Opis,
                    Uwagi,
                    KodPask,
                    Jm,
                    PKWiU,
                    Sww,
                    VatProc,
                    VatKod,
                    CenaEw,
                    CenaN,
                    CenaB,
                    Norma  
                FROM towImp  
                WHERE Trim(Typ) IN ('','M','P','O','U')
                ";

      OleDbDataReader rd;
      try
      {
        rd = cmd.ExecuteReader(CommandBehavior.CloseConnection);
      }
      catch(OleDbException)
      {
        // Files without the Norma column are read without it.
        cmd.CommandText = cmd.CommandText.Replace("CenaB,", "CenaB").Replace("Norma", "");
        // Removing the comma after CenaB and the Norma name leaves CenaB as the last column, so
        // FieldCount is 15 and the Norma check below is skipped.
        rd = cmd.ExecuteReader(CommandBehavior.CloseConnection);
      }
      TowRow row = new TowRow();
      Int32 ilEl = 0;
      Int32 ilMod = 0;
      Int32 ilOpis = 0;
      while(rd.Read())
      {
        ilEl++;
        if(ilEl >= ilOd)
        {
          if(ilEl > ilDo) break;
          // A blank Symbol skips the row, but it still counts toward the range.
          if(rd.GetValue(2).ToString().Trim().Length < 1) continue;

          MyMsgBox.Wait("Importuję towary\n(" + ilEl.ToString() + "/" + ile.ToString() + ") " + rd.GetString(2));
          log.Write(rd.GetValue(2).ToString() + " (" + rd.GetValue(0).ToString() + ")");

          // U becomes a service, O an operation, P a component, and M, blank or anything else a
          // warehouse item.
          String typ = rd.GetValue(1).ToString();
          if(typ == "U")
            row.Typ = TypTowaru.Usluga;
          else if(typ == "O")
            row.Typ = TypTowaru.Operacja;
          else if(typ == "P")
            row.Typ = TypTowaru.Skaldnik;
          else
            row.Typ = TypTowaru.Magazyn;
          
          row.Kod = rd.GetValue(2).ToString();

          // Existing goods are not changed in the warehouse; only their XPO type, and for products
          // their variant, are set.
          Int32 idTow = Db.Mag.GetTowByKod(rd.GetValue(2).ToString().Trim());
          if(idTow > 0)
          {
            SetXpoTow(idTow, typ);
            log.WriteLine(" - taki kod już istnieje");
            logErr.WriteLine(rd.GetValue(2).ToString() + " (" + rd.GetValue(0).ToString() + ") - taki kod już istnieje");
          }
          else
          {
            ilMod++;
            row.Kod = row.Kod.Trim() == "" ? "TW" + rd.GetValue(0).ToString() : row.Kod;

            row.Nazwa = rd.GetValue(3).ToString();
            // A blank name becomes "TW" plus the Id, for example Id 57 gives "TW57".
            row.Nazwa = row.Nazwa.Trim() == "" ? "TW" + rd.GetValue(0).ToString() : row.Nazwa;
            
            row.Opis = rd.GetValue(4).ToString();
            row.Uwagi = rd.GetValue(5).ToString();
            row.Ean = rd.GetValue(6).ToString();
            row.Jm = rd.GetValue(7).ToString();
            // A blank unit defaults to "szt.".
            row.Jm = row.Jm.Trim() == "" ? "szt." : row.Jm;
            row.Pkwiu = rd.GetValue(8).ToString();
            row.Sww = rd.GetValue(9).ToString();
            // Decimal.Parse uses the current culture and throws on an empty value, which ends the
            // import through the handler.
            row.StawkaVat = Decimal.Parse(rd.GetValue(10).ToString());
            row.KodVat = rd.GetValue(11).ToString().ToUpper();
            // The VAT code is upper-cased and, unless it is "ZW", given a percent sign: "22"
            // becomes "22%".
            if(row.KodVat != "ZW")
              row.KodVat = row.KodVat.Trim() + "%";
            row.NumerKatalogowy = "";

            ArrayList listCechStru = new ArrayList();
            // Every added item gets the feature Import = Produkcja, plus a Norma feature when that
            // column exists and is not empty.
            CechaStru cechStru = new CechaStru("Import", "Produkcja");
            listCechStru.Add(cechStru);

            if(rd.FieldCount > 15 && !rd.IsDBNull(15) && !String.IsNullOrEmpty(rd.GetValue(15).ToString()))
            {
              cechStru = new CechaStru("Norma", rd.GetValue(15).ToString());
              listCechStru.Add(cechStru);
            }

            Db.Mag.AddTowar(ref row, listCechStru);

            // The new item's id is read back by code so its XPO record can be typed.
            idTow = Db.Mag.GetTowByKod(rd.GetValue(2).ToString().Trim());
            SetXpoTow(idTow, typ);
            
            // Every 100 added items SaveSess runs and the counter restarts.
            if(ilMod >= 100)
            {
              ilMod = 0;
              SaveSess();
            }
            log.WriteLine();
            ilOpis++;
          }
        }
      }
      rd.Close();

      log.WriteLine("");
      logErr.WriteLine("");
      log.WriteLine(" Odczytałem " + ilEl.ToString() + " towarów, dodałem " + ilOpis.ToString());
      logErr.WriteLine(" Odczytałem " + ilEl.ToString() + " towarów, dodałem " + ilOpis.ToString());
      MyMsgBox.Mess(" Odczytałem " + ilEl.ToString() + " towarów, dodałem " + ilOpis.ToString());
      log.Dispose();
      connection.Close();
      SaveSess();
      MyMsgBox.Wait("Proszę czekać... uaktualniam kartotekę");
      // Db.Mag.UpdateTowary(true) runs once, after all rows and after the connection is closed.
      Db.Mag.UpdateTowary(true);
      MyMsgBox.Wait();
    }

    /// <summary>
    /// Types the goods' XPO record as M or P; any other type, or an id below 1, returns at once.
    /// </summary>
    private void SetXpoTow(Int32 argTowId, String argTyp)
    {
      if(argTyp != "M" && argTyp != "P" || argTowId < 1)
        return;

      XpoTowView  xpoTowView = (XpoTowView)Session.DefaultSession.FindObject(typeof(XpoTowView), new BinaryOperator("TowId", argTowId));
      XpoTowary towarXpo = xpoTowView.Towar;
      towarXpo.TypSkladnika = argTyp;
      if(argTyp == "P")
      {
        XpoWarianty warintXpo = null;
        // For a product, the first active variant is renamed "Import" on every call; a product
        // with no active variants gets a new one of that name.
        if(towarXpo.AktywneWarianty.Count > 0)
        {
          warintXpo = towarXpo.AktywneWarianty[0];
        }
        else
        {
          warintXpo = new XpoWarianty();
          warintXpo.Produkt = towarXpo;
        }
        warintXpo.Nazwa = "Import";
        warintXpo.Save();
      }
      towarXpo.Save();
    }
  }
}
