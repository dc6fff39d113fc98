-- Base vierge au nouveau format : la reprise (FrmMain) en remplit une copie, sans données ici.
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

-- Liens station / gestionnaire, recodés par la table de correspondance des intervenants
CREATE TABLE StationHydroXGest (CodeStationHM TEXT(10), CodeSandreGest TEXT(17));
CREATE TABLE StationMesureXGest (CodeSandreStationM TEXT(10), CodeSandreGest TEXT(17));
CREATE TABLE StationPluvioXGest (CodeStationPM TEXT(10), CodeSandreGest TEXT(17));

-- Référentiels
CREATE TABLE OSUR_STATIONS (CdStation TEXT(10), CdLocalisation TEXT(3));
CREATE TABLE Parametre (CodeParam TEXT(5));
CREATE TABLE RESEAU_MESURE (CodeReseau TEXT(10));

-- Nouveau modèle des mesures physico-chimiques
CREATE TABLE LOCALISATION (CodeSandreStationM TEXT(10), CdPoint TEXT(3), CoorXPoint_L2E DOUBLE, CoorYPoint_L2E DOUBLE,
    CoorXPoint_L93 DOUBLE, CoorYPoint_L93 DOUBLE, CdSupport TEXT(3));
CREATE TABLE PRELEVEMENT (NumPrel INTEGER PRIMARY KEY AUTOINCREMENT, CodeSandreStationM TEXT(10), CdPoint TEXT(3),
    DatePrel DATETIME, HeurePrel DATETIME, CdSupport TEXT(3), CodeSandrePrelev TEXT(17), CodeSandreProd TEXT(17),
    Protocole INTEGER);
CREATE TABLE MESURE_PHYSICO (NumPrel INTEGER, CodeParam TEXT(5), ResultatAnaPC DOUBLE, CodeRemarqueAnaPC TEXT(2),
    SeuilAnaPC DOUBLE, LieuAnaPC TEXT(20), CodeSandreLabo TEXT(17), CodeSandreGest TEXT(17), CodeMethode TEXT(5),
    ProtocoleAna TEXT(255), Cd_Fraction TEXT(3), CommAnaPC TEXT, CommResAnaPC TEXT);
CREATE TABLE PRELEVEMENTRSX (NumPrel INTEGER, CodeReseau TEXT(10));

-- Tables de travail, supprimées en fin de reprise (tmpPrelGest est créée par la reprise)
CREATE TABLE tmpIntervenantOld (CodeSandreInterv TEXT(17), NomInterv TEXT(255));
CREATE TABLE tmpIntervenantMapping (AncienCode TEXT(17), AncienLibelle TEXT(255), NouveauCode TEXT(17));
CREATE TABLE tmpStationMapping (AncienCode TEXT(10), NouveauCode TEXT(10));
CREATE TABLE tmpStationHydroXGest (CodeStationHM TEXT(10), CodeSandreGest TEXT(17));
CREATE TABLE tmpStationMesureXGest (CodeSandreStationM TEXT(10), CodeSandreGest TEXT(17));
CREATE TABLE tmpStationPluvioXGest (CodeStationPM TEXT(10), CodeSandreGest TEXT(17));
CREATE TABLE tmpMesures (CodeSandreStationM TEXT(10), CodeParam INTEGER, DateAnaPC DATETIME, HeureAnaPC DATETIME,
    ResultatAnaPC DOUBLE, CodeRemarqueAnaPC TEXT(2), SeuilAnaPC DOUBLE, LieuAnaPC TEXT(20), CodeSandrePrelev TEXT(17),
    CodeSandreLabo TEXT(17), CodeSandreGest TEXT(17), CodeMethode TEXT(5), Protocole TEXT(255), CodeReseau TEXT(10),
    Cd_Fraction TEXT(3), CommAnaPC TEXT, CommResAnaPC TEXT);
