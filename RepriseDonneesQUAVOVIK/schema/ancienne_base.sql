-- Ancienne base QUAVOVIK : les tables et colonnes que lit la reprise (FrmMain), sans données.
-- Conventions (bases SQLite lues par le stand-in OLE DB, voir stubs/OleDb) : dates et heures DATETIME en texte
-- 'AAAA-MM-JJ HH:MM:SS', forme qu'écrit Mono.Data.Sqlite pour un DateTime ; une heure seule (Heure*) est, comme
-- sous Jet, au 30/12/1899 : '1899-12-30 HH:MM:SS'. Réels en DOUBLE (un type déclaré REAL se relit en float).

-- Tables recopiées telles quelles (INSERT INTO X SELECT * FROM X IN "ancienne base") : mêmes colonnes, même ordre
-- dans ancienne_base.sql et base_vierge.sql.
CREATE TABLE FRACTION (Cd_Fraction TEXT(3), LbFraction TEXT(100));
CREATE TABLE METHODE (CodeMethode TEXT(5), NomMethode TEXT(255));
CREATE TABLE BASSIN_VERSANT (NumBV INTEGER, NomBV TEXT(100));
CREATE TABLE BVXCommune (NumBV INTEGER, CodeInseeCommune TEXT(5));
CREATE TABLE OBJECTIF (CodeObjectif TEXT(10), LbObjectif TEXT(255));
CREATE TABLE STATION_HYDRO (CodeStationHM TEXT(10), NomStationHM TEXT(100));
CREATE TABLE StationHydroXCommune (CodeStationHM TEXT(10), CodeInseeCommune TEXT(5));
CREATE TABLE STATION_PLUVIO (CodeStationPM TEXT(10), NomStationPM TEXT(100));
CREATE TABLE StationPluvioXCommune (CodeStationPM TEXT(10), CodeInseeCommune TEXT(5));
CREATE TABLE STATION_QUALITE (CodeSandreStationM TEXT(10), CodeUsuelStationM TEXT(20), NatureStationM TEXT(20), NumBV INTEGER,
    CoorXStationM DOUBLE, CoorYStationM DOUBLE, CoorXStationM_L93 DOUBLE, CoorYStationM_L93 DOUBLE);
CREATE TABLE StationMesureXCommune (CodeSandreStationM TEXT(10), CodeInseeCommune TEXT(5));
CREATE TABLE CLASSES_QUALITE (CodeClasse TEXT(10), LbClasse TEXT(100));
CREATE TABLE COULEURS_GRAPH (NumCouleur INTEGER, Couleur INTEGER);
CREATE TABLE GRILLE_SEQ (CodeGrille TEXT(10), LbGrille TEXT(100));
CREATE TABLE Indic_non_agricXInstall (CodeIndicNonAgric TEXT(10), CodeInstall TEXT(10));
CREATE TABLE Indic_non_agricXMatiere_active (CodeIndicNonAgric TEXT(10), CodeMatiereActive TEXT(10));
CREATE TABLE Indic_non_agricXReunion (CodeIndicNonAgric TEXT(10), CodeReunion TEXT(10));
CREATE TABLE LIEU_BASSIN_VERSANT (NumBV INTEGER, NomLieu TEXT(100));
CREATE TABLE MAPINFO_MAPCATALOG (TABLENAME TEXT(32), OWNERNAME TEXT(32), COORDINATESYSTEM TEXT(254));
CREATE TABLE NORME_AEP (CodeParam TEXT(5), ValeurNorme DOUBLE);
CREATE TABLE [Rattachement_hydro_ mesure] (CodeStationHM TEXT(10), CodeSandreStationM TEXT(10));
CREATE TABLE INDICATEUR_AGRICOLE (CodeIndicAgric TEXT(10), LbIndicAgric TEXT(100));
CREATE TABLE INDICATEUR_NON_AGRICOLE (CodeIndicNonAgric TEXT(10), LbIndicNonAgric TEXT(100));
CREATE TABLE [Représente] (CodeSandreStationM TEXT(10), NumBV INTEGER);
CREATE TABLE SOUS_BASSIN_VERSANT (NumSousBV INTEGER, NumBV INTEGER, NomSousBV TEXT(100));
CREATE TABLE TECHNIQUE (CodeTechnique TEXT(10), LbTechnique TEXT(100));
CREATE TABLE MESURE_HYDRO (CodeStationHM TEXT(10), DateMesureHM DATETIME, DebitHM DOUBLE);
CREATE TABLE MESURE_PLUVIO (CodeStationPM TEXT(10), DateMesurePM DATETIME, HauteurPM DOUBLE);
CREATE TABLE CORRESP_INTERVENANT (CodeSandreInterv TEXT(17), NomInterv TEXT(255), CodeCorrespondant TEXT(17));

-- Tables lues par la reprise seulement
CREATE TABLE Intervenant (CodeSandreInterv TEXT(17), NomInterv TEXT(255));
CREATE TABLE StationHydroXGest (CodeStationHM TEXT(10), CodeSandreGest TEXT(17));
CREATE TABLE StationMesureXGest (CodeSandreStationM TEXT(10), CodeSandreGest TEXT(17));
CREATE TABLE StationPluvioXGest (CodeStationPM TEXT(10), CodeSandreGest TEXT(17));
-- Même ordre de colonnes que tmpMesures de la base vierge
CREATE TABLE MESURE_PHYSICO (CodeSandreStationM TEXT(10), CodeParam INTEGER, DateAnaPC DATETIME, HeureAnaPC DATETIME,
    ResultatAnaPC DOUBLE, CodeRemarqueAnaPC TEXT(2), SeuilAnaPC DOUBLE, LieuAnaPC TEXT(20), CodeSandrePrelev TEXT(17),
    CodeSandreLabo TEXT(17), CodeSandreGest TEXT(17), CodeMethode TEXT(5), Protocole TEXT(255), CodeReseau TEXT(10),
    Cd_Fraction TEXT(3), CommAnaPC TEXT, CommResAnaPC TEXT);
CREATE TABLE MESURE_PHYTO (CodeSandreStationM TEXT(10), CodeParam INTEGER, DateMesurePS DATETIME, HeureMesurePS DATETIME,
    MesurePS DOUBLE, CodeRemarqueMesurePS TEXT(2), SeuilMesurePS DOUBLE, CodeSandrePrelev TEXT(17), CodeSandreLabo TEXT(17),
    CodeSandreGest TEXT(17), CodeMethode TEXT(5), Protocole TEXT(255), CodeReseau TEXT(10), Cd_Fraction TEXT(3),
    CommMesurePS TEXT);
