/*
 * Fixed table of installer languages, each with a GUID, a display name and a short mnemonic, plus
 * lookups between those keys and legacy numeric language codes. Every lookup scans the list in
 * insertion order and returns the first match, or Guid.Empty, an empty string or null when nothing
 * matches. Numbers are turned into GUIDs by MapOldLanguageNumber and then into mnemonics through
 * the string-ID lookup.
 */
using System;
using System.Collections.Generic;

namespace TordeRio.Dix.InstallerApplication.Languages
{
  class DixLanguageTable: List <DixLanguageInfo>
  {
    /// <summary>
    /// Order matters: Deutsch and Developer both use "de", and Deutsch is added first, so mnemonic
    /// lookups always yield Deutsch.
    /// </summary>
    public DixLanguageTable()
    {
      Add( new Guid( "02f6cc7e-9e9f-4acf-9861-4df5de9168e6" ), "Ceska", "cz" );
      Add( new Guid( "6c75bc64-c8d1-467c-81b1-c3af085b3dd6" ), "Chinese", "cn" );
      Add( new Guid( "56407df9-b289-4a43-b74b-7e30a141a0bf" ), "Deutsch", "de" );
      Add( new Guid( "8ae5d4b2-8f15-40a3-9eed-3f541c09aea9" ), "Developer", "de" );
      Add( new Guid( "d778c607-89fc-4c6e-96d0-2cf85f478533" ), "Dutch", "nl" );
      Add( new Guid( "a5695519-fb9b-45a4-83e7-f032370aa0c0" ), "English", "en" );
      Add( new Guid( "dc11df9b-4a7b-4d5d-905a-c7c7201eefba" ), "Français", "fr" );
      Add( new Guid( "94fa9110-3e07-4c25-b4c7-5ded419e3891" ), "Greek", "el" );
      Add( new Guid( "bba9a760-ac6c-4dd4-9fad-ef4a9e00db68" ), "Hungarian", "hu" );
      Add( new Guid( "01ba7ee8-ed38-4e8a-8d9a-b80c1b2ee55d" ), "Italian", "it" );
      Add( new Guid( "4c478d43-67f2-4993-b4af-1e94ae7b6722" ), "Japanese", "jp" );
      Add( new Guid( "83ebb66a-cc80-429e-b746-6ea547a8c86b" ), "Polski", "pl" );
      Add( new Guid( "3fe1d132-e6df-4614-ac57-3f8ccdf8d353" ), "Português", "pt" );
      Add( new Guid( "5f2cb107-3f53-4643-a9e3-ff67a4929c7d" ), "Românã", "ro" );
      Add( new Guid( "69f4eeb0-7a75-47b5-b4db-1f1df0ae4ed5" ), "Russki", "ru" );
      Add( new Guid( "1e9c7df3-0681-4b3b-835b-b2e59108a076" ), "Slovenčina", "sk" );
      Add( new Guid( "dc1c9af3-341d-4181-b9f7-19a4b2e22b70" ), "Slovenski", "sl" );
      Add( new Guid( "4cc3eabd-fc03-4dbd-8689-322df4d8c03d" ), "Spanish", "es" );
      Add( new Guid( "7c88b22f-d56d-4b53-94a1-46644ac28561" ), "Suomi", "fi" );
      Add( new Guid( "5133b33f-f21b-4324-be48-173b7eaaba3a" ), "Swedish", "sv" );
    }

    /// <summary>
    /// Matches the exact string, so "01" or " 1" falls through to Guid.Empty. Chinese, Japanese,
    /// Românã and Slovenčina have no legacy number here.
    /// </summary>
    public Guid MapOldLanguageNumber( string languageNumber )
    {
      switch ( languageNumber )
      {
        case "1":
          return new Guid( "56407df9-b289-4a43-b74b-7e30a141a0bf" );
        case "27":
          return new Guid( "a5695519-fb9b-45a4-83e7-f032370aa0c0" );
        case "28":
          return new Guid( "dc11df9b-4a7b-4d5d-905a-c7c7201eefba" );
        case "29":
          return new Guid( "01ba7ee8-ed38-4e8a-8d9a-b80c1b2ee55d" );
        case "30":
          return new Guid( "4cc3eabd-fc03-4dbd-8689-322df4d8c03d" );
        case "31":
          return new Guid( "d778c607-89fc-4c6e-96d0-2cf85f478533" );
        case "32":
          return new Guid( "94fa9110-3e07-4c25-b4c7-5ded419e3891" );
        case "33":
          return new Guid( "69f4eeb0-7a75-47b5-b4db-1f1df0ae4ed5" );
        case "34":
          return new Guid( "bba9a760-ac6c-4dd4-9fad-ef4a9e00db68" );
        case "37":
          return new Guid( "8ae5d4b2-8f15-40a3-9eed-3f541c09aea9" );
        case "38":
          return new Guid( "5133b33f-f21b-4324-be48-173b7eaaba3a" );
        case "42":
          return new Guid( "02f6cc7e-9e9f-4acf-9861-4df5de9168e6" );
        case "43":
          return new Guid( "7c88b22f-d56d-4b53-94a1-46644ac28561" );
        case "44":
          return new Guid( "dc1c9af3-341d-4181-b9f7-19a4b2e22b70" );
        case "45":
          return new Guid( "83ebb66a-cc80-429e-b746-6ea547a8c86b" );
        case "46":
          return new Guid( "3fe1d132-e6df-4614-ac57-3f8ccdf8d353" );
      }
      return Guid.Empty;
    }

    /// <summary>
    /// Overload of List.Add that builds the entry from its three parts.
    /// </summary>
    void Add( Guid id, string name, string mnemonic )
    {
      DixLanguageInfo lang = new DixLanguageInfo();
      lang.ID = id;
      lang.Mnemonic = mnemonic;
      lang.Name = name;
      Add( lang );
    }

    /// <summary>
    /// Case-sensitive; "de" returns Deutsch's ID, never Developer's.
    /// </summary>
    public Guid GetLanguageIDFromMnemonic( string mnemonic )
    {
      foreach ( DixLanguageInfo lang in this )
      {
        if ( lang.Mnemonic == mnemonic )
          return lang.ID;
      }

      return Guid.Empty;
    }

    /// <summary>
    /// Returns an empty string for Guid.Empty or any unknown ID.
    /// </summary>
    public string GetLanguageMnemonicFromID( Guid id )
    {
      foreach ( DixLanguageInfo lang in this )
      {
        if ( lang.ID == id )
          return lang.Mnemonic;
      }

      return "";
    }

    /// <summary>
    /// Compares against Guid.ToString(), which is lowercase with hyphens and no braces, so an
    /// uppercase or braced ID string returns an empty result.
    /// </summary>
    public string GetLanguageMnemonicFromID( string id )
    {
      foreach ( DixLanguageInfo lang in this )
      {
        if ( lang.ID.ToString() == id )
          return lang.Mnemonic;
      }

      return "";
    }

    /// <summary>
    /// Example: "27" maps to the English GUID and returns "en". "37" maps to Developer and returns
    /// "de", the same as Deutsch. "35" returns an empty string.
    /// </summary>
    public string GetLanguageMnemonicFromNumber( string number )
    {
      Guid id = MapOldLanguageNumber( number );

      if ( id == Guid.Empty )
        return "";

      return GetLanguageMnemonicFromID( id.ToString() );
    }


    /// <summary>
    /// Returns the first entry with the mnemonic, or null when none matches, so callers must check
    /// for null.
    /// </summary>
    public DixLanguageInfo GetLanguageInfo( string mnemonic )
    {
      foreach ( DixLanguageInfo lang in this )
      {
        if ( lang.Mnemonic == mnemonic )
          return lang;
      }

      return null;
    }
  }
}
