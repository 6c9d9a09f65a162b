/*
 * Builds the printable report objects from a line-based export. GetSections groups the raw lines
 * into labelled sections of indexed key/value pairs and stores them in the shared static Sections
 * list. Each page or chart builder then looks up its own section by label and turns the pairs into
 * table rows, text lists or chart series. Four entry points (GetImport, GetImport2, GetImportRGPD,
 * GetImportTeo) each rebuild Sections from their source lines before calling their set of
 * builders, so a builder must never run before that assignment. Support descriptions come from a
 * JSON catalogue that is read on first use and kept in a second static field.
 */
using Bibliotheque_Impression;
using Bibliotheque_Impression.Pages;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MireTor
{
    /// <summary>
    /// All members are static and share the two fields below. The output of an import depends only
    /// on Src, the current culture used by the "C0" and date formats, and, for support rows, the
    /// catalogue file.
    /// </summary>
    public static class Import
    {
        /// <summary>
        /// Set by each GetImport* entry point and read by every page builder below. The builders
        /// must therefore run after GetSections has filled it, and only one import can be in
        /// progress at a time.
        /// </summary>
        internal static List<Section> Sections;
        /// <summary>
        /// Loaded on first use by GetsDescription and kept for later imports.
        /// </summary>
        internal static List<DescriptionAccompagnement> Accompagements;
        /// <summary>
        /// Makes a single pass over the raw lines. s holds the section that is currently open, or
        /// null between markers. The result keeps file order. The builders find sections with
        /// SingleOrDefault on Libelle, so two sections with the same label make those lookups
        /// throw.
        /// </summary>
        public static List<Section> GetSections(List<string> Src)
        {
            List<Section> i = new List<Section>();
            Section s = null;
            // The tests run in a fixed order: start marker, end marker, then content. A marker
            // line is therefore never stored as a pair, and markers are matched by prefix, so
            // trailing text after them is allowed.
            foreach (string x in Src)
            {
                if (x.StartsWith("DEBUTETAPE"))
                {
                    // The label is whatever follows the 10-character "DEBUTETAPE" marker, cut at
                    // the first ';' and trimmed, so "DEBUTETAPE04;x" gives the section label "04".
                    s = new Section(x.Split(new char[] { ';' })[0].Trim().Substring(10));
                }
                else if (x.StartsWith("FINETAPE"))
                {
                    // A section is only added to the result when its "FINETAPE" line is reached,
                    // so a section that is opened but never closed is left out.
                    i.Add(s);
                    // Resetting to null means lines between a "FINETAPE" and the next "DEBUTETAPE"
                    // are ignored.
                    s = null;
                }
                else if (s != null)
                {
                    // Every line inside an open section becomes one key/value pair. The Pairs
                    // class does the parsing.
                    s.Pairs.Add(new Pairs(x));
                }
            }
            return i;
        }

        /// <summary>
        /// Splits a section's pairs into period blocks marked by "DEBUTPERIODE"/"FINPERIODE" pairs.
        /// The result list follows file order, so block n (0-based) is period n+1 for the callers
        /// that index it.
        /// </summary>
        public static List<List<Pairs>> GetPeriodes(List<Pairs> Src)
        {
            // Uses the same open/close scheme as GetSections, but matches keys exactly. Only pairs
            // whose Cle is exactly DEBUTPERIODE or FINPERIODE mark a block, and the Index of those
            // marker pairs is ignored.
            List<List<Pairs>> i = new List<List<Pairs>>();
            List<Pairs> s = null;
            foreach (Pairs x in Src)
            {
                if (x.Cle == "DEBUTPERIODE")
                {
                    // A second DEBUTPERIODE before the matching FINPERIODE starts a fresh list, so
                    // the pairs gathered since the first marker are not kept.
                    s = new List<Pairs>();
                }
                else if (x.Cle == "FINPERIODE")
                {
                    // Blocks are appended when their FINPERIODE is reached. With well-formed input
                    // this matches the order in which the periods appear.
                    i.Add(s);
                    s = null;
                }
                else if (s != null)
                {
                    // Pairs outside any block are skipped, so section-level keys in the same
                    // section never end up inside a period block.
                    s.Add(x);
                }
            }
            // A section with no period markers gives an empty list. Callers that index it, with
            // ElementAt or [pp - 1], then throw ArgumentOutOfRangeException as soon as one period
            // is requested.
            return i;
        }	
	
        /// <summary>
        /// Builds the full report. Sections is assigned first because every Get* call below reads
        /// it.
        /// </summary>
        public static ObjectImpression GetImport(List<string> Src)
        {
            ObjectImpression i = new ObjectImpression();
            Sections = GetSections(Src);
            // The four chart builders run first. The order of the assignments does not affect the
            // results, because each builder only reads Sections, and GetsDescription only fills
            // its own cache.
            i.GraphFlux = GetGraphSYVITECFlux();
            i.GraphFluxStock = GetGraphSYVITECFluxStock();
            i.GraphStockMobilisable = GetGraphSYVITECStockMobilisable();
            i.GraphSuccession = GetGraphSYVITECSuccession();
            // The cover page, the first page and the support page all read section "01". Several
            // later tables read section "10", and the period pages read sections "04" and "05".
            i.PageGarde = GetGarde();
            i.Page1 = GetPage1();
            i.PageAccompagnant = GetAccompagnant();
            i.PageContextSituation = GetContextSituation();
            i.PageContextSituation2 = GetContextSituation2();
            i.PageProjetVie = GetProjetVie();
            i.PageDonneePatrimonial = GetDonneePatrimonial();
            i.PageDescptionProjet = GetDescriptionProjetVie();
            i.PageTableauAnalyseSituation = GetTableauAnalyseSituation();
            // This table needs both section "10" and section "08". When either is missing the page
            // keeps only its constructed empty list.
            i.PageTableauEtatBesion = GetTableauCapitauxNetDispo();
            i.PageRecapHorizon = GetTableauxPageHorizon();
            i.PageProjetFinancable = GetProjetFinnancable();
            i.PageComparaisonAvantApres = GetComparaisonAvantApres();
            i.PageConclusionSuggestion = GetConclusionSuggestion();
            i.PageSouhaitAccompagnement = GetSouhaitAccopagement();
            i.PageAccompagnementAvance = GetAccompagementAvance();
            // In this import DetailsStrategie holds the single schema file from section "02". The
            // Teo import fills its own DetailsStrategie from "DETAILRMISSION6".
            i.DetailsStrategie = GetDetailsStrategie();
            // Reads section "10BIS". It is one of the few pages of this import that can be null,
            // which happens when that section is absent.
            i.PageProblematique = GetProblematiques();
            return i;
        }

        /// <summary>
        /// Reduced import with only the three charts. It uses the month-by-month flux chart
        /// variant.
        /// </summary>
        public static ObjectImpression GetImport2(List<string> Src)
        {
            ObjectImpression i = new ObjectImpression();
            Sections = GetSections(Src);
            i.GraphFlux = GetGraphSYVITECFlux2();
            i.GraphFluxStock = GetGraphSYVITECFluxStock();
            i.GraphSuccession = GetGraphSYVITECSuccession();
            // Every other property of the result keeps whatever the ObjectImpression constructor
            // gave it.
            return i;
        }

        /// <summary>
        /// Purge summary. Reads only the "RGPD" section, with each value taken at index 0.
        /// </summary>
        public static ObjectImpressionRGPD GetImportRGPD(List<string> Src)
        {
            ObjectImpressionRGPD i = new ObjectImpressionRGPD();
            Sections = GetSections(Src);
            // This page has a precondition: the "RGPD" section must be present, because s is used
            // directly by each GetString call below.
            Section s = Sections.SingleOrDefault(w => w.Libelle == "RGPD");
            i = new ObjectImpressionRGPD
            {
                RGPD_Page1 = new DataSYVITEC_RGPD_Page1
                {
                    NOMFICHIERRGPD = s.GetString("NOMFICHIERRGPD", 0),
                    DATERGPD = s.GetString("DATERGPD", 0),
                    HEURERGPD = s.GetString("HEURERGPD", 0),
                    NBELIGIBLERGPD = s.GetString("NBELIGIBLERGPD", 0),
                    NBSUPRESSIONRGPD = s.GetString("NBSUPRESSIONRGPD", 0),
                }
            };
            return i;
        }

        /// <summary>
        /// Each optional page is built only when its "RMISSION" section is present. The other
        /// builders return null when their own section is absent.
        /// </summary>
        public static ObjectImpressionTeo GetImportTeo(List<string> Src)
        {
            ObjectImpressionTeo i = new ObjectImpressionTeo();
            Sections = GetSections(Src);
            // When "RMISSION1" is present, GetGarde also reads sections "01" and "04". Both must
            // then exist, because GetGarde uses them without a null check.
            i.PageGarde = Sections.Exists(s => s.Libelle == "RMISSION1") ? GetGarde() : null;
            // A present section gives an empty page object, not null.
            i.PageSommaire = Sections.Exists(s => s.Libelle == "RMISSION2") ? new DataSYVITECPage0() : null;
            // The CNIL page uses the same data as the cover page, built by a second GetGarde call.
            // It differs only in the section that controls whether it is built.
            i.PageCnil = Sections.Exists(s => s.Libelle == "RMISSION3") ? GetGarde() : null;
            i.PageTeo = Sections.Exists(s => s.Libelle == "RMISSION4") ? new DataSYVITECPage0() : null;
            // From here on, each builder checks for its own section and returns null when that
            // section is absent.
            i.PageProblematique = GetProlblematiquesTeo();
            i.PageStrategie = GetStrategieTeo();
            i.DetailsStrategie = GetDetailsStrategieTeo();
            i.PageFeuilleRoute = GetFeuilleRouteTeo();
            i.Intercalaires = GetInterCalaireTeo();
            i.PageChronos = Getchronos();
            i.PageSwot = GetSwotTeo();
            i.PageAccompagement = GetAccompagementAvanceTeo();
            if (i.PageAccompagement != null)
            {
                // Marks the support page as coming from this report type. This is done only after
                // the null check, because GetAccompagementAvanceTeo returns null when its section
                // is missing.
                i.PageAccompagement.Isteo = true;
            }
            i.PageSuggestion = GetSuggestionTeo();
            return i;
        }

        //GARDE
        internal static DataSYVITECPage0 GetGarde()
        {
            // Both sections are required, because the initializer below reads from dossier and
            // tableauSituation directly.
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "01");
            Section tableauSituation = Sections.SingleOrDefault(w => w.Libelle == "04");
            // A default DateTime from GetDate is treated below as "no date" and printed as an
            // empty string.
            DateTime d = dossier.GetDate("DATEPREMIERRDV", 0);
            DateTime f = dossier.GetDate("DATEDERNIERRDV", 0);
            DateTime r = dossier.GetDate("DATERAPPORTPROVIE", 0);
            // DateDebut, DateFin and DateRapportProvie are formatted strings. DatePremierConseil
            // is a nullable DateTime. DateSituation is the start date of period 1 from section
            // "04". IsPremierConseil is true only when AVANCONSEIL reads as a positive integer.
            DataSYVITECPage0 i = new DataSYVITECPage0
            {
                Civilite = dossier.GetString("CIVILCLI", 0),
                NomClient = dossier.GetString("NOMCLI", 0),
                NomConseiller = dossier.GetString("NOMCONSEILLER", 0),
                PrenomConseiller = dossier.GetString("PRENOMCONSEILLER", 0),
                TelConseiller = dossier.GetString("TELCONSEILLER", 0),
                DateDebut = d == new DateTime() ? "" : d.ToString("dd/MM/yyyy"),
                DateFin = f == new DateTime() ? "" : f.ToString("dd/MM/yyyy"),
                DatePremierConseil = !string.IsNullOrWhiteSpace(dossier.GetString("DATEPREMIERRDV", 0)) ? dossier.GetDate("DATEPREMIERRDV", 0) : (DateTime?)null,
                DateSituation = tableauSituation.GetDate("TABDATEPERIODE", 1),
                IsPremierConseil = dossier.GetInt("AVANCONSEIL", 0) > 0,
                DateRapportProvie = r == new DateTime() ? "" : r.ToString("dd/MM/yyyy")
            };
            return i;
        }

        /// <summary>
        /// Passes two values from section "01" to the constructor: the optional origin date, and
        /// the same AVANCONSEIL flag used on the cover page.
        /// </summary>
        internal static DataSYVITECPage1 GetPage1()
        {
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "01");
            // Same blank-string test as the cover page: an empty origin date becomes null.
            DataSYVITECPage1 i = new DataSYVITECPage1(!string.IsNullOrWhiteSpace(dossier.GetString("DATEDOSSIERORIGINE", 0)) ? dossier.GetDate("DATEDOSSIERORIGINE", 0) : (DateTime?)null, dossier.GetInt("AVANCONSEIL", 0) > 0);
            return i;
        }

        /// <summary>
        /// Each advisor is printed as first name, a space, then the surname upper-cased with the
        /// current culture. An advisor with both parts empty therefore still prints as a single
        /// space. The three partner slots are copied as stored, with no trimming and no blank test.
        /// </summary>
        internal static DataSYVITECPage2 GetAccompagnant()
        {
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "01");
            DataSYVITECPage2 i = new DataSYVITECPage2
            {
                NomClient = dossier.GetString("NOMCLI", 0),
                PrenomClient = dossier.GetString("PRENOMCLI", 0),
                ConseillerProtectionSociale = dossier.GetString("PRENOMCONSEILLER1", 0) + " " + dossier.GetString("NOMCONSEILLER1", 0).ToUpper(),
                ConseillerPlacementFinancier = dossier.GetString("PRENOMCONSEILLER2", 0) + " " + dossier.GetString("NOMCONSEILLER2", 0).ToUpper(),
                ConseillerTransmissionPatrimoine = dossier.GetString("PRENOMCONSEILLER3", 0) + " " + dossier.GetString("NOMCONSEILLER3", 0).ToUpper(),
                Partenaire1 = dossier.GetString("PARTENAIRE1", 0),
                Partenaire1Fonction = dossier.GetString("FONCTIONPARTENAIRE1", 0),
                Partenaire1Action = dossier.GetString("ACTIONPARTENAIRE1", 0),
                Partenaire2 = dossier.GetString("PARTENAIRE2", 0),
                Partenaire2Fonction = dossier.GetString("FONCTIONPARTENAIRE2", 0),
                Partenaire2Action = dossier.GetString("ACTIONPARTENAIRE2", 0),
                Partenaire3 = dossier.GetString("PARTENAIRE3", 0),
                Partenaire3Fonction = dossier.GetString("FONCTIONPARTENAIRE3", 0),
                Partenaire3Action = dossier.GetString("ACTIONPARTENAIRE3", 0),
            };
            return i;
        }
        /// <summary>
        /// Only the family text LIBSITFAM of section "02" is used. The separator is
        /// Environment.NewLine, so text whose lines end with a different sequence stays as one
        /// printed item.
        /// </summary>
        internal static DataSYVITECPageContextSituation GetContextSituation()
        {
            Section situation = Sections.SingleOrDefault(w => w.Libelle == "02");
            DataSYVITECPageContextSituation i = new DataSYVITECPageContextSituation();
            // Multi-line text fields are split on the platform newline, and empty lines are
            // dropped, so each remaining line becomes one printed item.
            string[] t = situation.GetString("LIBSITFAM", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string x in t)
            {
                i.LibellePatrimoine.Add(new ImpString(x));
            }
            return i;
        }

        /// <summary>
        /// Follows the same pattern as GetContextSituation, but uses the professional text
        /// LIBSITPROF of section "02".
        /// </summary>
        internal static DataSYVITECPageContextSituation2 GetContextSituation2()
        {
            Section situation = Sections.SingleOrDefault(w => w.Libelle == "02");
            DataSYVITECPageContextSituation2 i = new DataSYVITECPageContextSituation2();
            string[] r = situation.GetString("LIBSITPROF", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string x in r)
            {
                i.LibelleProfessionel.Add(new ImpString(x));
            }
            return i;
        }

        /// <summary>
        /// Builds two independent lists from section "03". Patrimonial objectives come from
        /// LIBOBJPATRIM and life projects from LIBPROJPERSO.
        /// </summary>
        internal static DataSYVITECPage3 GetProjetVie()
        {
            Section situation = Sections.SingleOrDefault(w => w.Libelle == "03");
            DataSYVITECPage3 i = new DataSYVITECPage3();
            // Same split rule: one printed item per non-empty line.
            string[] t = situation.GetString("LIBOBJPATRIM", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            string[] r = situation.GetString("LIBPROJPERSO", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string x in t)
            {
                i.LibelleObjectifPatrimoniaux.Add(new ImpString(x));
            }
            foreach (string x in r)
            {
                i.LibelleProjetDeVie.Add(new ImpString(x));
            }
            return i;
        }
        /// <summary>
        /// Builds three tables: assets against liabilities, income against charges, and retirement
        /// figures for client and spouse. The data comes from section "02" and the first names from
        /// section "01". Both sections are required, and each table starts with a title row.
        /// </summary>
        internal static DataSYVITECPageDonneePatrimonial GetDonneePatrimonial()
        {
            Section situation = Sections.SingleOrDefault(w => w.Libelle == "02");
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "01");
            DataSYVITECPageDonneePatrimonial i = new DataSYVITECPageDonneePatrimonial();
            // These counts say how many indexed pairs to read on each side. With both counts at 0
            // the table holds only the header row, the total row and the net row.
            int a = situation.GetInt("NBLIBACTIF", 0);
            int b = situation.GetInt("NBLIBPASSIF", 0);
            // Assets and liabilities share rows, so the table is as long as the longer list. The
            // shorter side is padded with empty cells.
            int j = Math.Max(a, b);
            // The header row comes first. Data rows use 1-based indices from 1 to the count.
            i.LstActif.Add(new SYVITECRow(new List<string> { "Type d'actif", "Montant", "Type de passif", "Montant" }) { IsTitre = true });
            // t sums assets and r sums liabilities as unrounded doubles. Each printed cell and
            // each total is rounded on its own by "C0". Example: 1 000.40 and 2 000.40 print as 1
            // 000 and 2 000, but the total 3 000.80 prints as 3 001.
            double t = 0, r= 0;
            // Example: 3 assets and 1 liability give j = 3. Rows 2 and 3 then have empty liability
            // cells.
            for (int x = 1; x <= j; x++)
            {
                // Cells 0 and 1 belong to the left-hand list (label, amount). Cells 2 and 3 belong
                // to the right-hand list.
                SYVITECRow l = new SYVITECRow();
                if (x <= a)
                {
                    l[0] = situation.GetString("TABLIBACTIF", x);
                    double m = situation.GetDouble("TABMONTANTACTIF", x);
                    t += m;
                    // "C0" formats as currency with no decimals, using the current culture.
                    l[1] = m.ToString("C0");
                }
                else
                {
                    l[0] = "";
                    l[1] = "";
                }
                if (x <= b)
                {
                    l[2] = situation.GetString("TABLIBPASSIF", x);
                    double n = situation.GetDouble("TABMONTANTPASSIF", x);
                    r += n;
                    l[3] = n.ToString("C0");
                }
                else
                {
                    l[2] = "";
                    l[3] = "";
                }
                i.LstActif.Add(l);
            }
            // The liability total is shown negated, so 120 000 of debt prints as a negative
            // amount.
            i.LstActif.Add(new SYVITECRow(new List<string> { "Total de l'actif", t.ToString("C0"), "Total du passif", (-r).ToString("C0") }) { IsResult = true });
            // A positive net goes on the right as net assets. Otherwise the (zero or negative)
            // difference goes on the left as net liabilities. Example: assets 300 000 and debts
            // 120 000 give 180 000 on the right.
            if (t > r)
            {
                i.LstActif.Add(new SYVITECRow(new List<string> { "", "", "Montant de l'actif net", (t - r).ToString("C0") }) {IsResult = true });
            }
            else
            {
                i.LstActif.Add(new SYVITECRow(new List<string> { "Montant du passif net", (t - r).ToString("C0"), "", "" }) { IsResult = true });
            }
            // ajout budget
            int u = situation.GetInt("NBLIBREVENU", 0);
            int v = situation.GetInt("NBLIBCHARGE", 0);
            // Same side-by-side layout as the asset table: income on the left, charges on the
            // right, padded to the longer list.
            j = Math.Max(u, v);
            i.LstBudgetaire.Add(new SYVITECRow(new List<string> { "Type de revenu", "Montant", "Type de charge", "Montant" }) { IsTitre = true });
            // w sums incomes and z sums charges. The test below compares these positive sums.
            double w = 0, z = 0;
            for (int x = 1; x <= j; x++)
            {
                SYVITECRow l = new SYVITECRow();
                if (x <= u)
                {
                    l[0] = situation.GetString("TABLIBREVENU", x);
                    double m = situation.GetDouble("TABMONTANTREVENUS", x);
                    w += m;
                    l[1] = m.ToString("C0");
                }
                else
                {
                    l[0] = "";
                    l[1] = "";
                }
                if (x <= v)
                {
                    l[2] = situation.GetString("TABLIBCHARGE", x);
                    double m = situation.GetDouble("TABMONTANTCHARGES", x);
                    z += m;
                    l[3] = m.ToString("C0");
                }
                else
                {
                    l[2] = "";
                    l[3] = "";
                }
                i.LstBudgetaire.Add(l);
            }
            // The charge total is printed negated, the same way as the liability total. The sign
            // only changes in the printed text, so w and z stay positive for the surplus test.
            i.LstBudgetaire.Add(new SYVITECRow(new List<string> { "Total des revenus", w.ToString("C0"), "Total des charges", (-z).ToString("C0") }) { IsResult = true });
            // A surplus prints on the right and a deficit (or zero) on the left, with the signed
            // difference.
            if (w > z)
            {
                i.LstBudgetaire.Add(new SYVITECRow(new List<string> { "", "", "Montant de l'excédent annuel", (w - z).ToString("C0") }) { IsResult = true });
            }
            else
            {
                i.LstBudgetaire.Add(new SYVITECRow(new List<string> { "Montant du déficit annuel", (w - z).ToString("C0"), "", "" }) { IsResult = true });
            }
            // age mise a la retraite
            i.LstSociale.Add(new SYVITECRow(new List<string> { "Age de mise à la retraite", dossier.GetString("PRENOMCLI", 0), situation.GetString("AGERETCLI", 0) + " ans", dossier.GetString("PRENOMCONJ", 0), situation.GetString("AGERETCONJ", 0) + " ans" }) { IsTitre = true });
            // Second header row. Each person has a pension column followed by a survivor-pension
            // column, and the data rows below keep that order.
            i.LstSociale.Add(new SYVITECRow(new List<string> { "", "Montant de la rente annuelle de retraite", "Réversion annuelle en cas de décès à la retraite", "Montant de la rente annuelle de retraite", "Réversion annuelle en cas de décès à la retraite" }) { IsTitre = true });
            // One row for each of the three schemes. Every cell is a single GetDouble at index 0,
            // formatted as whole currency.
            i.LstSociale.Add(new SYVITECRow(new List<string> { "Régime de base", situation.GetDouble("RETRAITEBASECLI", 0).ToString("C0"), situation.GetDouble("REVERSIONBASECLI", 0).ToString("C0"), situation.GetDouble("RETRAITEBASECONJ", 0).ToString("C0"), situation.GetDouble("REVERSIONBASECONJ", 0).ToString("C0") }));
            i.LstSociale.Add(new SYVITECRow(new List<string> { "Régime complémentaire", situation.GetDouble("RETRAITECOMPCLI", 0).ToString("C0"), situation.GetDouble("REVERSIONCOMPCLI", 0).ToString("C0"), situation.GetDouble("RETRAITECOMPCONJ", 0).ToString("C0"), situation.GetDouble("REVERSIONCOMPCONJ", 0).ToString("C0") }));
            i.LstSociale.Add(new SYVITECRow(new List<string> { "Régime supplémentaire", situation.GetDouble("RETRAITESUPPCLI", 0).ToString("C0"), situation.GetDouble("REVERSIONSUPPCLI", 0).ToString("C0"), situation.GetDouble("RETRAITESUPPCONJ", 0).ToString("C0"), situation.GetDouble("REVERSIONSUPPCONJ", 0).ToString("C0") }));
            // Each total adds the base, complementary and supplementary schemes for one person and
            // one column.
            i.LstSociale.Add(new SYVITECRow(new List<string> { "Total des prestations annuelles", (situation.GetDouble("RETRAITEBASECLI", 0) + situation.GetDouble("RETRAITECOMPCLI", 0) + situation.GetDouble("RETRAITESUPPCLI", 0)).ToString("C0"), (situation.GetDouble("REVERSIONBASECLI", 0) + situation.GetDouble("REVERSIONCOMPCLI", 0) + situation.GetDouble("REVERSIONSUPPCLI", 0)).ToString("C0"), (situation.GetDouble("RETRAITEBASECONJ", 0) + situation.GetDouble("RETRAITECOMPCONJ", 0) + situation.GetDouble("RETRAITESUPPCONJ", 0)).ToString("C0"), (situation.GetDouble("REVERSIONBASECONJ", 0) + situation.GetDouble("REVERSIONCOMPCONJ", 0) + situation.GetDouble("REVERSIONSUPPCONJ", 0)).ToString("C0")}) { IsResult = true });

            return i;
        }

        /// <summary>
        /// Needs sections "04" and "05". Each period's start date and title come from "04". Its
        /// description is the INFOPERIODE pair of the matching block in "05".
        /// </summary>
        internal static DataSYVITECPage5 GetDescriptionProjetVie()
        {
            Section projet = Sections.SingleOrDefault(w => w.Libelle == "04");
            DataSYVITECPage5 i = new DataSYVITECPage5();
            // The period count drives the loop. Block x-1 of section "05" must exist for every
            // period 1 to NOMBREPERIODES.
            int j = projet.GetInt("NOMBREPERIODES", 0);
            List<List<Pairs>> projetPeriodes = Import.GetPeriodes(Sections.SingleOrDefault(w => w.Libelle == "05").Pairs);

            for (int x = 1; x <= j; x++)
            {
                // In the description, both "#10#13" and "#13#10" become Environment.NewLine.
                // Example: "Ligne1#13#10Ligne2" prints as two lines.
                PeriodeData period = new PeriodeData
                {
                    IndexPeriode = x,
                    DebutPeriode = projet.GetDate("TABDATEPERIODE", x),
                    Titre = projet.GetString("TABLIBPERIODE", x),
                    Description = projetPeriodes.ElementAt(x - 1).SingleOrDefault(w => w.Cle == "INFOPERIODE").Valeur.Replace("#10#13", Environment.NewLine).Replace("#13#10", Environment.NewLine)
                };
                i.Periodes.Add(period);
            }
            return i;
        }

        /// <summary>
        /// Builds the period analysis grid. Column 0 holds labels and columns 1 to s hold the
        /// periods. Rows are added in a fixed order, and later steps read rows back by position.
        /// </summary>
        internal static DataSYVITECPage6 GetTableauAnalyseSituation()
        {
            // Section "04" holds the period labels, dates and counts, and the labels of the
            // resource and charge lines. Section "05" holds the amounts for each period in
            // DEBUTPERIODE/FINPERIODE blocks.
            Section projet = Sections.SingleOrDefault(w => w.Libelle == "04");
            Section finPeriode = Sections.SingleOrDefault(w => w.Libelle == "05");
            DataSYVITECPage6 i = new DataSYVITECPage6();
            //entete
            int s = projet.GetInt("NOMBREPERIODES", 0);
            //ligne des periodes
            SYVITECRow l = new SYVITECRow { IsTitre = true };
            l[0] = "Désignation";
            for (int s1 = 1; s1 <= s; s1++)
            {
                l[s1] = projet.GetString("TABLIBPERIODE", s1);
            }
            i.Lst.Add(l);
            // debuts des période
            l = new SYVITECRow();
            l[0] = "Début de période";
            for (int s1 = 1; s1 <= s; s1++)
            {
                // Dates are kept here as raw text. The duration step below parses them back from
                // this row.
                l[s1] = projet.GetString("TABDATEPERIODE", s1);
            }
            i.Lst.Add(l);
            //duré période
            l = new SYVITECRow();
            // l becomes row 2 (durations in months) and l1 becomes row 3 (durations in years). Row
            // 2 is read back by position at the end of the method, so no row may be inserted
            // before it.
            SYVITECRow l1 = new SYVITECRow();
            // The first entry is a blank placeholder, so entry p lines up with period p.
            i.Totaux.TotalDureeAnnee.Add("");
            int t = 0;
            l[0] = "Durée de la période en mois";
            l1[0] = "Durée de la période en années";
            for (int s1 = 1; s1 <= s; s1++)
            {
                // i.Lst.Last() is still the start-date row here, because the duration rows are
                // added only after this loop.
                DateTime debut = Convert.ToDateTime(i.Lst.Last()[s1]);
                // The last period ends at the study end date. Every other period ends where the
                // next one starts.
                DateTime fin = s1 == s ? projet.GetDate("DATEFINETUDE", 0) : Convert.ToDateTime(i.Lst.Last()[s1 + 1]);
                // Whole calendar months only; day of month is ignored. Example: 15/03/2020 to
                // 01/09/2022 gives 2*12 + 6 = 30 months.
                int rest = (fin.Year - debut.Year) * 12 + (fin.Month - debut.Month);
                t += rest;
                // Running total after each period. Example: 30 months prints "2 an(s), 6 mois",
                // and 24 months prints "2 an(s)".
                i.Totaux.TotalDureeAnnee.Add(((t / 12).ToString("N0") + " an(s)" + (t % 12 == 0 ? "" : ", " + (t % 12) + " mois")));
                // Per-period cell, for example "30 mois". This exact "N mois" shape is parsed
                // again when the period totals are computed.
                l[s1] = rest + " mois";
                // The same length written in years and months. Example: 12 months gives "1 an(s)",
                // and 14 gives "1 an(s), 2 mois".
                l1[s1] = (rest / 12).ToString("N0") + " an(s)" + (rest % 12 == 0 ? "" : ", " + (rest % 12) + " mois");
            }
            i.Lst.Add(l);
            // The overall duration goes in an extra column after the last period.
            l1[s + 1] = (t / 12).ToString("N0") + " an(s)" + (t % 12 == 0 ? "" : ", " + (t % 12) + " mois");
            i.Lst.Add(l1);
            // Empty spacer row. The rows already added keep indices 0 to 3.
            i.Lst.Add(new SYVITECRow());

            //periodes
            List<List<Pairs>> periodes = GetPeriodes(finPeriode.Pairs);
            int nbRessource = projet.GetInt("NOMBRERESSOURCES", 0);
            int nbCharge = projet.GetInt("NOMBRECHARGES", 0);
            // One extra row per table holds the column totals, at index count+1. Row and column 0
            // are unused.
            int[,] tabRessource = new int[nbRessource + 2, s + 1];
            int[,] tabCharge = new int[nbCharge + 2, s + 1];
            // Both arrays are indexed by period from 1, and index 0 is never used.
            int[] tabBesoin = new int[s + 1];
            int[] tabManqueAnnuel = new int[s + 1];
            // constitution du tableau
            l = new SYVITECRow { IsEntete = true };
            l[0] = "Ressources Financières (RF)";
            i.Lst.Add(l);
            for (int nb = 1; nb <= nbRessource; nb++)
            {
                l = new SYVITECRow();
                // The label comes from section "04" and the amounts from the matching period
                // blocks.
                l[0] = projet.GetString("TABLIBRESSOURCES", nb);
                for (int pp = 1; pp <= s; pp++)
                {
                    // Single requires exactly one matching pair per period and index. A missing or
                    // duplicate pair throws.
                    string value = periodes[pp - 1].Single(w => w.Cle == "MTTRESSOURCE" && w.Index == nb).Valeur.Trim();
                    // An empty value counts as 0. Any other value must be an integer, or the
                    // conversion throws.
                    tabRessource[nb, pp] = string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value);
                    l[pp] = tabRessource[nb, pp].ToString("C0");
                }
                i.Lst.Add(l);
            }
            //calcul les totaux ressource
            l = new SYVITECRow { IsResult = true };
            l[0] = "Total ressources annuelles";
            // Computes a total for each period column. t still holds the total duration from the
            // step above, so it is reset for every column.
            for (int pp = 1; pp <= s; pp++)
            {
                t = 0;
                for (int nb = 1; nb <= nbRessource; nb++)
                {

                    t += tabRessource[nb, pp];
                }
                l[pp] = t .ToString("C0");
                // The total is stored for the surplus/shortfall computation below.
                tabRessource[nbRessource + 1, pp] = t;
            }
            i.Lst.Add(l);
            i.Lst.Add(new SYVITECRow());

            // charges
            l = new SYVITECRow { IsEntete = true };
            l[0] = "Charges fiscales/sociales et dettes probables (CH)";
            i.Lst.Add(l);
            // Charges follow the same pattern as resources, using MTTCHARGE amounts and
            // TABLIBCHARGES labels. The same one-pair-per-period rule applies.
            for (int nb = 1; nb <= nbCharge; nb++)
            {
                l = new SYVITECRow();
                l[0] = projet.GetString("TABLIBCHARGES", nb);
                for (int pp = 1; pp <= s; pp++)
                {
                    string value = periodes[pp - 1].Single(w => w.Cle == "MTTCHARGE" && w.Index == nb).Valeur.Trim();
                    tabCharge[nb, pp] = string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value);
                    l[pp] = tabCharge[nb, pp].ToString("C0");
                }
                i.Lst.Add(l);
            }
            //calcul les totaux charges
            l = new SYVITECRow();
            l[0] = "Total charges/dettes annuelles";
            for (int pp = 1; pp <= s; pp++)
            {
                t = 0;
                for (int nb = 1; nb <= nbCharge; nb++)
                {
                    t += tabCharge[nb, pp];
                }
                l[pp] = t.ToString("C0");
                // Stored at index nbCharge + 1 so the shortfall row can read it.
                tabCharge[nbCharge + 1, pp] = t;
            }
            i.Lst.Add(l);

            // train de vie
            l = new SYVITECRow { IsEntete = true };
            l[0] = "Besoins pour votre futur Train de vie (TV)";
            i.Lst.Add(l);
            l = new SYVITECRow();
            l[0] = "Besoin : Train de vie annuel";
            for (int pp = 1; pp <= s; pp++)
            {
                // The yearly living-cost need is the pair with index 0 in each period block.
                string value = periodes[pp - 1].Single(w => w.Cle == "BESOINTRAINVIE" && w.Index == 0).Valeur.Trim();
                // An empty need counts as 0, the same rule as for the amounts above.
                tabBesoin[pp] = string.IsNullOrEmpty(value) ? 0 : Convert.ToInt32(value);
                l[pp] = tabBesoin[pp].ToString("C0");
            }
            i.Lst.Add(l);
            i.Lst.Add(new SYVITECRow());

            // manque ou surplus
            l = new SYVITECRow { IsEntete = true };
            l[0] = "Manque (rouge) ou surplus (vert) =  Ressources (RF) - Besoins (CH + TV)";
            i.Lst.Add(l);
            l = new SYVITECRow();
            l[0] = "Manque ou surplus Annuel";
            for (int pp = 1; pp <= s; pp++)
            {
                // Annual surplus (positive) or shortfall (negative) = resources total − charges
                // total − living-cost need.
                tabManqueAnnuel[pp] = tabRessource[nbRessource + 1, pp] - tabCharge[nbCharge + 1, pp] - tabBesoin[pp];
                // Example: resources 40 000, charges 12 000 and need 38 000 give −10 000. That is
                // the yearly figure used in the period-total example below.
                l[pp] = tabManqueAnnuel[pp].ToString("C0");
            }
            i.Lst.Add(l);
            l = new SYVITECRow { IsResult = true };
            l1 = new SYVITECRow { IsResult = true };
            l[0] = "Manque/surplus Total sur la période";
            l1[0] = "Total des écarts";
            i.Totaux.TotalManque.Add("");
            // t restarts at 0 and now accumulates each period's total across the columns.
            t = 0;
            for (int pp = 1; pp <= s; pp++)
            {
                // Row 2 is the month-duration row, whose cells read "N mois". The number before
                // the first space is the period length.
                int mois = Convert.ToInt32(i.Lst[2][pp].Split(new char[] { ' ' }).First());
                // Integer division happens before the multiplication, so the monthly figure is
                // truncated. Example: -10 000 a year over 30 months gives -833 * 30 = -24 990.
                int manque = tabManqueAnnuel[pp] / 12 * mois;
                t += manque;
                // Cumulative total, with entry p matching period p after the blank placeholder.
                i.Totaux.TotalManque.Add(t.ToString("C0"));
                l[pp] = manque.ToString("C0");
                // l1 holds the running total, so its last column is the overall shortfall or
                // surplus for the whole study.
                l1[pp] = t.ToString("C0");
            }
            i.Lst.Add(l);
            i.Lst.Add(l1);
            // TotalDureeAnnee and TotalManque now each hold the blank placeholder followed by s
            // entries.
            return i;
        }
        /// <summary>
        /// Builds the needs table. It has a title row, two flow-analysis lines with their total,
        /// then the liquidity-need lines with their own total and the overall budget total. The
        /// columns are short, medium and long term, the cumulative amount and a target date.
        /// </summary>
        internal static DataSYVITECPage9 GetTableauCapitauxNetDispo()
        {
            Section tableau = Sections.SingleOrDefault(w => w.Libelle == "10");
            Section dernier = Sections.SingleOrDefault(w => w.Libelle == "08");
            DataSYVITECPage9 i = new DataSYVITECPage9();
            // Both sections are needed. If either is missing the page is returned with no rows.
            if (tableau != null && dernier != null)
            {
                // t is the number of need lines, read from section "10".
                int t = tableau.GetInt("NBLIGBESOINS", 0);
                // The term captions contain a literal "\r\n", so each one prints on two lines.
                i.Lst.Add(new SYVITECRow(new List<string> { "Etat de vos besoins futurs en équivalent épargne", "A court terme\r\n(moins de 4 ans)", "A moyen terme\r\n(de 4 à 8 ans)", "A long Terme\r\n(plus de 8 ans)", "Total", "Date cible" }) { IsTitre = true });
                i.Lst.Add(new SYVITECRow(new List<string> { "Analyse de vos flux futurs (ressources / besoins)", "", "", "", "", "" }) { IsEntete = true });
                // The flow analysis always has exactly two lines, indices 1 and 2.
                for (int b = 1; b <= 2; b++)
                {
                    i.Lst.Add(new SYVITECRow(new List<string> { tableau.GetString("LIBANALYSE", b), tableau.GetDouble("ANALYSE_CT", b).ToString("C0"), tableau.GetDouble("ANALYSE_MT", b).ToString("C0"), tableau.GetDouble("ANALYSE_LT", b).ToString("C0"), tableau.GetDouble("ANALYSE_CU", b).ToString("C0"), "" }));
                }
                // Totals are read from their own TOT keys. They are not summed from the rows
                // above.
                i.Lst.Add(new SYVITECRow(new List<string> { tableau.GetString("TOTLIBANALYSE", 0), tableau.GetDouble("TOTANALYSE_CT", 0).ToString("C0"), tableau.GetDouble("TOTANALYSE_MT", 0).ToString("C0"), tableau.GetDouble("TOTANALYSE_LT", 0).ToString("C0"), tableau.GetDouble("TOTANALYSE_CU", 0).ToString("C0"), "" }) { IsResult = true });
                i.Lst.Add(new SYVITECRow(new List<string> { "Besoins de liquidités (exprimés par vos soins)", "", "", "", "", "" }) { IsEntete = true });
                for (int b = 1; b <= t; b++)
                {
                    // The target date comes from section "08" at the same index as the need row in
                    // section "10".
                    i.Lst.Add(new SYVITECRow(new List<string> { tableau.GetString("LIBBESOIN", b), tableau.GetDouble("BESOIN_CT", b).ToString("C0"), tableau.GetDouble("BESOIN_MT", b).ToString("C0"), tableau.GetDouble("BESOIN_LT", b).ToString("C0"), tableau.GetDouble("BESOIN_CU", b).ToString("C0"), dernier.GetString("DATEBESOIN", b) }));
                }
                // Need total row. The budget total follows, and only the budget total is flagged
                // as a result row.
                i.Lst.Add(new SYVITECRow(new List<string> { tableau.GetString("TOTLIBBESOIN", 0), tableau.GetDouble("TOTBESOIN_CT", 0).ToString("C0"), tableau.GetDouble("TOTBESOIN_MT", 0).ToString("C0"), tableau.GetDouble("TOTBESOIN_LT", 0).ToString("C0"), tableau.GetDouble("TOTBESOIN_CU", 0).ToString("C0"), "" }));
                i.Lst.Add(new SYVITECRow(new List<string> { tableau.GetString("TOTLIBBUDGET", 0), tableau.GetDouble("TOTBUDGET_CT", 0).ToString("C0"), tableau.GetDouble("TOTBUDGET_MT", 0).ToString("C0"), tableau.GetDouble("TOTBUDGET_LT", 0).ToString("C0"), tableau.GetDouble("TOTBUDGET_CU", 0).ToString("C0"), "" }) { IsResult = true });
            }
            return i;
        }
        /// <summary>
        /// Fills five tables of the same shape from section "10": existing capital, future
        /// liquidity, business transfer, property sales and miscellaneous assets. Each table has a
        /// title row, then as many data rows as its NBLIG key gives, then a total row read from its
        /// TOT keys.
        /// </summary>
        internal static DataSYVITECPage10 GetTableauxPageHorizon()
        {
            Section tableau = Sections.SingleOrDefault(w => w.Libelle == "10");
            DataSYVITECPage10 i = new DataSYVITECPage10();
            // Without section "10" every list on the page stays empty.
            if (tableau != null)
            {
                // Each count drives one loop. A count of 0 gives only the title and total rows for
                // that table.
                int nbCapExistants = tableau.GetInt("NBLIGCAPEXISTANTS", 0);
                int nbCapFuturs = tableau.GetInt("NBLIGCAPFUTURS", 0);
                int nbTranEntrep = tableau.GetInt("NBLIGTRANSENTR", 0);
                int nbImmo = tableau.GetInt("NBLIGIMMO", 0);
                int nbDivers = tableau.GetInt("NBLIGDIVERS", 0);

                // list capitaux exist
                i.LstCapitauxExistant.Add(new SYVITECRow(new List<string> { "Vos capitaux existants selon nos informations", "A court terme\r\n(moins de 4 ans)", "A moyen terme\r\n(de 4 à 8 ans)", "A long Terme\r\n(plus de 8 ans)", "Total", "Date cible" }) { IsTitre = true });
                for (int b = 1; b <= nbCapExistants; b++)
                {
                    // Unlike the needs table, the target date here comes from section "10" itself,
                    // at the same index.
                    i.LstCapitauxExistant.Add(new SYVITECRow(new List<string> { tableau.GetString("LIBCAPEXISTANT", b), tableau.GetDouble("CAPEXISTANT_CT", b).ToString("C0"), tableau.GetDouble("CAPEXISTANT_MT", b).ToString("C0"), tableau.GetDouble("CAPEXISTANT_LT", b).ToString("C0"), tableau.GetDouble("CAPEXISTANT_CU", b).ToString("C0"), tableau.GetString("DATECAPEXISTANT", b) }));
                }
                i.LstCapitauxExistant.Add(new SYVITECRow(new List<string> { tableau.GetString("TOTLIBCAPEXISTANT", 0), tableau.GetDouble("TOTCAPEXISTANT_CT", 0).ToString("C0"), tableau.GetDouble("TOTCAPEXISTANT_MT", 0).ToString("C0"), tableau.GetDouble("TOTCAPEXISTANT_LT", 0).ToString("C0"), tableau.GetDouble("TOTCAPEXISTANT_CU", 0).ToString("C0"), "" }) { IsResult = true });

                // list liquidités
                i.LstLiquiditeFuture.Add(new SYVITECRow(new List<string> { "Vos futures liquidités selon votre anticipation", "A court terme\r\n(moins de 4 ans)", "A moyen terme\r\n(de 4 à 8 ans)", "A long Terme\r\n(plus de 8 ans)", "Total", "Date cible" }) { IsTitre = true });
                for (int b = 1; b <= nbCapFuturs; b++)
                {
                    i.LstLiquiditeFuture.Add(new SYVITECRow(new List<string> { tableau.GetString("LIBCAPFUTUR", b), tableau.GetDouble("CAPFUTUR_CT", b).ToString("C0"), tableau.GetDouble("CAPFUTUR_MT", b).ToString("C0"), tableau.GetDouble("CAPFUTUR_LT", b).ToString("C0"), tableau.GetDouble("CAPFUTUR_CU", b).ToString("C0"), tableau.GetString("DATECAPFUTUR", b) }));
                }
                i.LstLiquiditeFuture.Add(new SYVITECRow(new List<string> { tableau.GetString("TOTLIBCAPFUTUR", 0), tableau.GetDouble("TOTCAPFUTUR_CT", 0).ToString("C0"), tableau.GetDouble("TOTCAPFUTUR_MT", 0).ToString("C0"), tableau.GetDouble("TOTCAPFUTUR_LT", 0).ToString("C0"), tableau.GetDouble("TOTCAPFUTUR_CU", 0).ToString("C0"), "" }) { IsResult = true });

                // list transmission d'entreprise
                i.LstTransmission.Add(new SYVITECRow(new List<string> { "Transmission d'entreprise", "A court terme\r\n(moins de 4 ans)", "A moyen terme\r\n(de 4 à 8 ans)", "A long Terme\r\n(plus de 8 ans)", "Total", "Date cible" }) { IsTitre = true });
                for (int b = 1; b <= nbTranEntrep; b++)
                {
                    i.LstTransmission.Add(new SYVITECRow(new List<string> { tableau.GetString("LIBTRANSENTR", b), tableau.GetDouble("TRANSENTR_CT", b).ToString("C0"), tableau.GetDouble("TRANSENTR_MT", b).ToString("C0"), tableau.GetDouble("TRANSENTR_LT", b).ToString("C0"), tableau.GetDouble("TRANSENTR_CU", b).ToString("C0"), tableau.GetString("DATETRANSENTR", b) }));
                }
                i.LstTransmission.Add(new SYVITECRow(new List<string> { tableau.GetString("TOTLIBTRANSENTR", 0), tableau.GetDouble("TOTTRANSENTR_CT", 0).ToString("C0"), tableau.GetDouble("TOTTRANSENTR_MT", 0).ToString("C0"), tableau.GetDouble("TOTTRANSENTR_LT", 0).ToString("C0"), tableau.GetDouble("TOTTRANSENTR_CU", 0).ToString("C0"), "" }) { IsResult = true });

                // list cession de bien
                i.LstCessionImmo.Add(new SYVITECRow(new List<string> { "Cession de biens immobiliers", "A court terme\r\n(moins de 4 ans)", "A moyen terme\r\n(de 4 à 8 ans)", "A long Terme\r\n(plus de 8 ans)", "Total", "Date cible" }) { IsTitre = true });
                for (int b = 1; b <= nbImmo; b++)
                {
                    i.LstCessionImmo.Add(new SYVITECRow(new List<string> { tableau.GetString("LIBIMMO", b), tableau.GetDouble("IMMO_CT", b).ToString("C0"), tableau.GetDouble("IMMO_MT", b).ToString("C0"), tableau.GetDouble("IMMO_LT", b).ToString("C0"), tableau.GetDouble("IMMO_CU", b).ToString("C0"), tableau.GetString("DATEIMMO", b) }));
                }
                i.LstCessionImmo.Add(new SYVITECRow(new List<string> { tableau.GetString("TOTLIBIMMO", 0), tableau.GetDouble("TOTIMMO_CT", 0).ToString("C0"), tableau.GetDouble("TOTIMMO_MT", 0).ToString("C0"), tableau.GetDouble("TOTIMMO_LT", 0).ToString("C0"), tableau.GetDouble("TOTIMMO_CU", 0).ToString("C0"), "" }) { IsResult = true });

                // list divers
                i.LstDivers.Add(new SYVITECRow(new List<string> { "Biens divers", "A court terme\r\n(moins de 4 ans)", "A moyen terme\r\n(de 4 à 8 ans)", "A long Terme\r\n(plus de 8 ans)", "Total", "Date cible" }) { IsTitre = true });
                for (int b = 1; b <= nbDivers; b++)
                {
                    i.LstDivers.Add(new SYVITECRow(new List<string> { tableau.GetString("LIBDIVERS", b), tableau.GetDouble("DIVERS_CT", b).ToString("C0"), tableau.GetDouble("DIVERS_MT", b).ToString("C0"), tableau.GetDouble("DIVERS_LT", b).ToString("C0"), tableau.GetDouble("DIVERS_CU", b).ToString("C0"), tableau.GetString("DATEDIVERS", b) }));
                }
                i.LstDivers.Add(new SYVITECRow(new List<string> { tableau.GetString("TOTLIBDIVERS", 0), tableau.GetDouble("TOTDIVERS_CT", 0).ToString("C0"), tableau.GetDouble("TOTDIVERS_MT", 0).ToString("C0"), tableau.GetDouble("TOTDIVERS_LT", 0).ToString("C0"), tableau.GetDouble("TOTDIVERS_CU", 0).ToString("C0"), "" }) { IsResult = true });

            }
            return i;
        }

        internal static DataSYVITECPage13 GetProjetFinnancable()
        {
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "10");
            DataSYVITECPage13 i = new DataSYVITECPage13();
            if (dossier != null)
            {
                i.Rows.Add(new SYVITECRow(new List<string> { "Synthèse sur votre projet avant et après conseils", "A court terme\r\n(moins de 4 ans)", "A moyen terme\r\n(de 4 à 8 ans)", "A long Terme\r\n(plus de 8 ans)", "Cumul" }) { IsTitre = true });
                // Always seven synthesis lines. Only the seventh is styled as a result.
                for (int j = 1; j <= 7; j++)
                {
                    i.Rows.Add(new SYVITECRow(new List<string> { dossier.GetString("LIBSYNTHESE", j), dossier.GetDouble("SYNTHESE_CT", j).ToString("C0"), dossier.GetDouble("SYNTHESE_MT", j).ToString("C0"), dossier.GetDouble("SYNTHESE_LT", j).ToString("C0"), dossier.GetDouble("SYNTHESE_CU", j).ToString("C0") }) { IsResult = j == 7 });
                }
            }
            return i;
        }
        internal static DataSYVITECPage14 GetComparaisonAvantApres()
        {
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "13");
            DataSYVITECPage14 i = new DataSYVITECPage14();
            if (dossier != null)
            {
                i.Rows.Add(new SYVITECRow(new List<string> { "Synthèse sur votre projet avant et après conseils", "A court terme\r\n(moins de 4 ans)", "A moyen terme\r\n(de 4 à 8 ans)", "A long Terme\r\n(plus de 8 ans)", "Cumul" }) { IsTitre = true });
                i.Rows.Add(new SYVITECRow(new List<string> { dossier.GetString("COMPLIBSYNTHESE", 1), dossier.GetDouble("COMPSYNTHESE_CT", 1).ToString("C0"), dossier.GetDouble("COMPSYNTHESE_MT", 1).ToString("C0"), dossier.GetDouble("COMPSYNTHESE_LT", 1).ToString("C0"), dossier.GetDouble("COMPSYNTHESE_CU", 1).ToString("C0") }));
                i.Rows.Add(new SYVITECRow(new List<string> { dossier.GetString("COMPLIBSYNTHESE", 2), dossier.GetDouble("COMPSYNTHESE_CT", 2).ToString("C0"), dossier.GetDouble("COMPSYNTHESE_MT", 2).ToString("C0"), dossier.GetDouble("COMPSYNTHESE_LT", 2).ToString("C0"), dossier.GetDouble("COMPSYNTHESE_CU", 2).ToString("C0") }));
                // The advice contribution is line 2 minus line 1 in each column.
                i.Rows.Add(new SYVITECRow(new List<string> { "Apport du conseil", (dossier.GetDouble("COMPSYNTHESE_CT", 2) - dossier.GetDouble("COMPSYNTHESE_CT", 1)).ToString("C0"), (dossier.GetDouble("COMPSYNTHESE_MT", 2) - dossier.GetDouble("COMPSYNTHESE_MT", 1)).ToString("C0"), (dossier.GetDouble("COMPSYNTHESE_LT", 2) - dossier.GetDouble("COMPSYNTHESE_LT", 1)).ToString("C0"), (dossier.GetDouble("COMPSYNTHESE_CU", 2) - dossier.GetDouble("COMPSYNTHESE_CU", 1)).ToString("C0") }) { IsResult = true });
            }

            return i;
        }

        /// <summary>
        /// Builds four text lists from section "11", each split on Environment.NewLine with empty
        /// lines removed. Without the section, the lists keep their constructed values.
        /// </summary>
        internal static DataSYVITECPage15 GetConclusionSuggestion()
        {
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "11");
            DataSYVITECPage15 i = new DataSYVITECPage15();
            if (dossier != null)
            {
                i.LibsPointFort = dossier.GetString("LIBPOINTFORT", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(w => new ImpString(w)).ToList();
                i.LibsPointVigilance = dossier.GetString("LIBPOINTVIGILANCE", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(w => new ImpString(w)).ToList();
                i.LibsAnalyse = dossier.GetString("LIBANALYSE", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(w => new ImpString(w)).ToList();
                i.LibsPreconisation = dossier.GetString("LIBPRECONISATION", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(w => new ImpString(w)).ToList();

            }
            return i;
        }

        /// <summary>
        /// Reads four company options (ACCOMPENTR 1 to 4) and eight personal options (ACCOMPINDIV 1
        /// to 8) from section "12". Example: the value "2" at ACCOMPINDIV 3 gives AccopagementPERS3
        /// = "OUI" and PrioritePERS3 = "2".
        /// </summary>
        internal static DataSYVITECPage16 GetSouhaitAccopagement()
        {
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "12");
            if (dossier != null)
            {
                // An index counts as chosen when its value parses above zero. The raw value is
                // kept separately as its priority text.
                return new DataSYVITECPage16
                {
                    AccopagementENT1 = dossier.GetInt("ACCOMPENTR", 1) > 0 ? "OUI" : "",
                    AccopagementENT2 = dossier.GetInt("ACCOMPENTR", 2) > 0 ? "OUI" : "",
                    AccopagementENT3 = dossier.GetInt("ACCOMPENTR", 3) > 0 ? "OUI" : "",
                    AccopagementENT4 = dossier.GetInt("ACCOMPENTR", 4) > 0 ? "OUI" : "",
                    AccopagementPERS1 = dossier.GetInt("ACCOMPINDIV", 1) > 0 ? "OUI" : "",
                    AccopagementPERS2 = dossier.GetInt("ACCOMPINDIV", 2) > 0 ? "OUI" : "",
                    AccopagementPERS3 = dossier.GetInt("ACCOMPINDIV", 3) > 0 ? "OUI" : "",
                    AccopagementPERS4 = dossier.GetInt("ACCOMPINDIV", 4) > 0 ? "OUI" : "",
                    AccopagementPERS5 = dossier.GetInt("ACCOMPINDIV", 5) > 0 ? "OUI" : "",
                    AccopagementPERS6 = dossier.GetInt("ACCOMPINDIV", 6) > 0 ? "OUI" : "",
                    AccopagementPERS7 = dossier.GetInt("ACCOMPINDIV", 7) > 0 ? "OUI" : "",
                    AccopagementPERS8 = dossier.GetInt("ACCOMPINDIV", 8) > 0 ? "OUI" : "",
                    PrioritePERS1 = dossier.GetString("ACCOMPINDIV", 1),
                    PrioritePERS2 = dossier.GetString("ACCOMPINDIV", 2),
                    PrioritePERS3 = dossier.GetString("ACCOMPINDIV", 3),
                    PrioritePERS4 = dossier.GetString("ACCOMPINDIV", 4),
                    PrioritePERS5 = dossier.GetString("ACCOMPINDIV", 5),
                    PrioritePERS6 = dossier.GetString("ACCOMPINDIV", 6),
                    PrioritePERS7 = dossier.GetString("ACCOMPINDIV", 7),
                    PrioritePERS8 = dossier.GetString("ACCOMPINDIV", 8),
                    PrioriteENT1 = dossier.GetString("ACCOMPENTR", 1),
                    PrioriteENT2 = dossier.GetString("ACCOMPENTR", 2),
                    PrioriteENT3 = dossier.GetString("ACCOMPENTR", 3),
                    PrioriteENT4 = dossier.GetString("ACCOMPENTR", 4)
                };

            }
            // A missing section gives an empty page rather than null.
            return new DataSYVITECPage16();
        }

        /// <summary>
        /// Returns null when section "10BIS" is absent. Otherwise it returns a list, possibly
        /// empty. Example: types present at indices 1, 2 and 4 give two entries, because index 3 is
        /// blank.
        /// </summary>
        internal static DataSYVITECTeoProblematique GetProblematiques()
        {
            Section problematiqueTeo = Sections.SingleOrDefault(w => w.Libelle == "10BIS");
            DataSYVITECTeoProblematique i = null;
            if (problematiqueTeo != null)
            {
                i = new DataSYVITECTeoProblematique();
                int j = 1;
                // Reading stops at the first index with a blank type, so numbering must be
                // continuous from 1.
                while (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("TYPEPROBLEMATIQUE", j)))
                {
                    i.LstProb.Add(new LignesProblematiqueTEO
                    {
                        Type = problematiqueTeo.GetString("TYPEPROBLEMATIQUE", j),
                        Titre = problematiqueTeo.GetString("TITREPROBLEMATIQUE", j),
                        Detail = problematiqueTeo.GetString("DETAILPROBLEMATIQUE", j)
                    });
                    j++;
                }
            }
            return i;
        }
        /// <summary>
        /// Reads section "12", which GetSouhaitAccopagement also reads. Here only TYPEACCOMP and
        /// the indexed ACCOMPDETAIL, ACCOMPINTERLOC and ACCOMPDATE keys are used.
        /// </summary>
        internal static DataSYVITECPage17 GetAccompagementAvance()
        {
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "12");
            DataSYVITECPage17 i = new DataSYVITECPage17();
            if (dossier != null)
            {
                // Rows are built only in "DETAIL" mode. Otherwise Rows is left as constructed.
                var isDetailAccompagement = dossier.GetString("TYPEACCOMP", 0) == "DETAIL";
                if(isDetailAccompagement)
                {
                    List<SYVITECRow> lignes = new List<SYVITECRow>();
                    // The header row stays even when no detail item is found, so Rows then holds
                    // that single row.
                    lignes.Add(new SYVITECRow(new List<string> { "Nature", "Type", "Description", "Interlocuteur", "Quand ?" }) { IsTitre =true });
                    int j = 1;
                    // Items are read from index 1 upward until an index has no "ACCOMPDETAIL"
                    // pair.
                    Pairs p = dossier.Pairs.SingleOrDefault(w=>w.Cle == "ACCOMPDETAIL" && w.Index == j);
                    while (p != null)
                    {
                        // The value is a number looked up in the description catalogue. A
                        // non-numeric value throws.
                        DescriptionAccompagnement description = GetsDescription(Convert.ToInt32(p.Valeur));
                        // Codes without a catalogue entry are skipped, but j still advances, so
                        // interlocutor and date stay matched to their own index.
                        if (description != null)
                        {
                            // The first three cells come from the catalogue entry. The
                            // interlocutor and date are read from this section at the same index
                            // j.
                            lignes.Add(new SYVITECRow(new List<string> { description.Nature, description.Titre, description.Description, dossier.GetString("ACCOMPINTERLOC", j), dossier.GetString("ACCOMPDATE", j) }));
                        }
                        j++;
                        // SingleOrDefault throws if two ACCOMPDETAIL pairs share the same index.
                        p = dossier.Pairs.SingleOrDefault(w=>w.Cle == "ACCOMPDETAIL" && w.Index == j);
                    }
                    // The new list replaces the Rows list the constructor created.
                    i.Rows = lignes;
                }
            }
            return i;
        }

        internal static DataSYVITECPage17 GetAccompagementAvanceTeo()
        {
            Section dossier = Sections.SingleOrDefault(w => w.Libelle == "RMISSION10");
            // Unlike GetAccompagementAvance, a missing section gives null here.
            DataSYVITECPage17 i = null;
            if (dossier != null)
            {
                // The page object is created as soon as the section exists. A type other than
                // "DETAIL" therefore gives a non-null page that keeps its constructed Rows.
                i = new DataSYVITECPage17();
                var isDetailAccompagement = dossier.GetString("TYPEACCOMP", 0) == "DETAIL";
                if (isDetailAccompagement)
                {
                    List<SYVITECRow> lignes = new List<SYVITECRow>();
                    lignes.Add(new SYVITECRow(new List<string> { "Nature", "Type", "Description", "Interlocuteur", "Quand ?" }) { IsTitre = true });
                    int j = 1;
                    Pairs p = dossier.Pairs.SingleOrDefault(w => w.Cle == "ACCOMPDETAIL" && w.Index == j);
                    while (p != null)
                    {
                        // Uses the same catalogue lookup as GetAccompagementAvance, and shares its
                        // cached list.
                        DescriptionAccompagnement description = GetsDescription(Convert.ToInt32(p.Valeur));
                        if (description != null)
                        {
                            lignes.Add(new SYVITECRow(new List<string> { description.Nature, description.Titre, description.Description, dossier.GetString("ACCOMPINTERLOC", j), dossier.GetString("ACCOMPDATE", j) }));
                        }
                        j++;
                        p = dossier.Pairs.SingleOrDefault(w => w.Cle == "ACCOMPDETAIL" && w.Index == j);
                    }
                    i.Rows = lignes;
                }

            }

            return i;
        }

        /// <summary>
        /// Reads problems the same way as GetProblematiques, but from section "RMISSION5".
        /// </summary>
        internal static DataSYVITECTeoProblematique GetProlblematiquesTeo()
        {
            Section problematiqueTeo = Sections.SingleOrDefault(w => w.Libelle == "RMISSION5");
            DataSYVITECTeoProblematique i = null;
            if (problematiqueTeo != null)
            {
                i = new DataSYVITECTeoProblematique();
                int j = 1;
                while (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("TYPEPROBLEMATIQUE", j)))
                {
                    i.LstProb.Add(new LignesProblematiqueTEO
                    {
                        Type = problematiqueTeo.GetString("TYPEPROBLEMATIQUE", j),
                        Titre = problematiqueTeo.GetString("TITREPROBLEMATIQUE", j),
                        Detail = problematiqueTeo.GetString("DETAILPROBLEMATIQUE", j)
                    });
                    j++;
                }
            }
            return i;
        }
        /// <summary>
        /// Builds the strategy table from section "RMISSION6". Each row has the title, the detail,
        /// then the advantages and drawbacks, each as a bullet list built from up to four indexed
        /// keys.
        /// </summary>
        internal static DataSYVITECTeoStrategie GetStrategieTeo()
        {
            Section problematiqueTeo = Sections.SingleOrDefault(w => w.Libelle == "RMISSION6");
            DataSYVITECTeoStrategie i = null;
            if (problematiqueTeo != null)
            {
                i = new DataSYVITECTeoStrategie();
                i.LstStrategie.Add(new SYVITECRow(new List<string> {"Titre", "Stratégie envisageables" , "Avantage", "Inconvénients" }) { IsTitre =true});
                int j = 1;
                // One row per strategy, up to the first blank title.
                while (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("TITRESTRATEGIE", j)))
                {
                    // Cells 2 and 3 start as null. A strategy with no advantage or no drawback
                    // keeps a null cell in its row.
                    string[] valeurs = new string[4];
                    if (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("PTPOSITIFSTRATEGIE1", j)))
                    {
                        // Example: advantages "A", blank, "C" and blank give "• A", a newline,
                        // then "• C". Blank keys are skipped without leaving an empty line.
                        valeurs[2] = "• " + problematiqueTeo.GetString("PTPOSITIFSTRATEGIE1", j);
                    }
                    if (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("PTPOSITIFSTRATEGIE2", j)))
                    {
                        // Up to four bullet points are joined with newlines. The first non-blank
                        // one has no leading newline.
                        valeurs[2] += string.IsNullOrWhiteSpace(valeurs[2]) ? "• " + problematiqueTeo.GetString("PTPOSITIFSTRATEGIE2", j) : Environment.NewLine + "• " + problematiqueTeo.GetString("PTPOSITIFSTRATEGIE2", j);
                    }
                    if (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("PTPOSITIFSTRATEGIE3", j)))
                    {
                        valeurs[2] += string.IsNullOrWhiteSpace(valeurs[2]) ? "• " + problematiqueTeo.GetString("PTPOSITIFSTRATEGIE3", j) : Environment.NewLine + "• " + problematiqueTeo.GetString("PTPOSITIFSTRATEGIE3", j);
                    }
                    if (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("PTPOSITIFSTRATEGIE4", j)))
                    {
                        valeurs[2] += string.IsNullOrWhiteSpace(valeurs[2]) ? "• " + problematiqueTeo.GetString("PTPOSITIFSTRATEGIE4", j) : Environment.NewLine + "• " + problematiqueTeo.GetString("PTPOSITIFSTRATEGIE4", j);
                    }

                    // Drawbacks follow the same rule, in cell 3.
                    if (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("PTNEGATIFSTRATEGIE1", j)))
                    {
                        valeurs[3] = "• " + problematiqueTeo.GetString("PTNEGATIFSTRATEGIE1", j);
                    }
                    if (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("PTNEGATIFSTRATEGIE2", j)))
                    {
                        valeurs[3] += string.IsNullOrWhiteSpace(valeurs[3]) ? "• " + problematiqueTeo.GetString("PTNEGATIFSTRATEGIE2", j) : Environment.NewLine + "• " + problematiqueTeo.GetString("PTNEGATIFSTRATEGIE2", j);
                    }
                    if (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("PTNEGATIFSTRATEGIE3", j)))
                    {
                        valeurs[3] += string.IsNullOrWhiteSpace(valeurs[3]) ? "• " + problematiqueTeo.GetString("PTNEGATIFSTRATEGIE3", j) : Environment.NewLine + "• " + problematiqueTeo.GetString("PTNEGATIFSTRATEGIE3", j);
                    }
                    if (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("PTNEGATIFSTRATEGIE4", j)))
                    {
                        valeurs[3] += string.IsNullOrWhiteSpace(valeurs[3]) ? "• " + problematiqueTeo.GetString("PTNEGATIFSTRATEGIE4", j) : Environment.NewLine + "• " + problematiqueTeo.GetString("PTNEGATIFSTRATEGIE4", j);
                    }

                    // Title and detail fill cells 0 and 1. j is advanced only after every value
                    // for this index has been read.
                    valeurs[0] = problematiqueTeo.GetString("TITRESTRATEGIE", j);
                    valeurs[1] = problematiqueTeo.GetString("DETAILSTRATEGIE", j);
                    j++;
                    i.LstStrategie.Add(new SYVITECRow(valeurs.ToList()));
                }
            }
            return i;
        }
        /// <summary>
        /// Lists Word file names from index 1 upward until the first blank one. Returns null when
        /// section "DETAILRMISSION6" is absent.
        /// </summary>
        internal static DataSYVITECTeoDetailStrategie GetDetailsStrategieTeo()
        {
            Section p2 = Sections.SingleOrDefault(w => w.Libelle == "DETAILRMISSION6");
            DataSYVITECTeoDetailStrategie i = null;
            if (p2 != null)
            {
                i = new DataSYVITECTeoDetailStrategie();
                var j = 1;
                while(!string.IsNullOrWhiteSpace(p2.GetString("NOMFICHIERWORD", j)))
                {
                    // Removes the backslash after "DOCX" in the stored file path.
                    i.Fichiers.Add(p2.GetString("NOMFICHIERWORD", j).Replace("DOCX\\","DOCX"));
                    j++;
                }
            }
            return i;
        }
        /// <summary>
        /// Reads a single schema file name from section "02" at index 0, with the same "DOCX\\"
        /// replacement as the Teo builder. Returns null when section "02" is absent.
        /// </summary>
        internal static DataSYVITECImage GetDetailsStrategie()
        {
            Section p2 = Sections.SingleOrDefault(w => w.Libelle == "02");
            DataSYVITECImage i = null;
            if (p2 != null)
            {
                i = new DataSYVITECImage();
                i.Fichiers.Add(p2.GetString("NOMFICSCHEMAPROF", 0).Replace("DOCX\\", "DOCX"));
            }
            return i;
        }
        /// <summary>
        /// Example: order values "3" and "1" at indices 1 and 2 still give Etape "1" and "2", in
        /// the order of the indices.
        /// </summary>
        internal static DataSYVITECTeoFeuilleRoute GetFeuilleRouteTeo()
        {
            Section problematiqueTeo = Sections.SingleOrDefault(w => w.Libelle == "RMISSION7");
            DataSYVITECTeoFeuilleRoute i = null;
            if (problematiqueTeo != null)
            {
                i = new DataSYVITECTeoFeuilleRoute();
                int j = 1;
                // The loop ends at the first blank order value. Etape is the position j, not the
                // order value.
                while (!string.IsNullOrWhiteSpace(problematiqueTeo.GetString("ORDREETAPESUGG", j)))
                {
                    i.LstRoute.Add(new LignesSyntEtape
                    {
                        Titre = problematiqueTeo.GetString("TITREETAPESUGG", j),
                        Expert = problematiqueTeo.GetString("PERSONNEETAPESUGG", j),
                        Echeance = problematiqueTeo.GetString("DATEECHETAPESUGG", j),
                        Detail = problematiqueTeo.GetString("DETAILETAPESUGG", j),
                        Etape = j.ToString()
                    });
                    j++;
                }
            }
            return i;
        }
        /// <summary>
        /// Reads a title and one schema file from section "RMISSION7BIS" at index 0. Returns null
        /// when the section is absent.
        /// </summary>
        internal static DataSYVITECImagePaysage Getchronos()
        {
            Section p2 = Sections.SingleOrDefault(w => w.Libelle == "RMISSION7BIS");
            DataSYVITECImagePaysage i = null;
            if (p2 != null)
            {
                i = new DataSYVITECImagePaysage();
                i.Titre = p2.GetString("TITRESCHEMAETAPE", 0);
                i.Fichiers.Add(p2.GetString("NOMFICSCHEMAETAPE", 0).Replace("DOCX\\", "DOCX"));
            }
            return i;
        }
        /// <summary>
        /// Builds two text lists from section "RMISSION9", split the same way as on the conclusion
        /// page. Returns null when the section is absent.
        /// </summary>
        internal static DataSYVITECTeoSwot GetSwotTeo()
        {
            Section swot = Sections.SingleOrDefault(w => w.Libelle == "RMISSION9");
            DataSYVITECTeoSwot i = null;
            if (swot != null)
            {
                i = new DataSYVITECTeoSwot();
                i.LibsAnalyse = swot.GetString("LIBANALYSE", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(w => new ImpString(w)).ToList();
                i.LibsPreconisation = swot.GetString("LIBPRECONISATION", 0).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(w => new ImpString(w)).ToList();

            }
            return i;
        }
        /// <summary>
        /// Returns null when section "RMISSIONINTERCALAIRE" is absent.
        /// </summary>
        internal static DataSYVITECTeoIntercalaires GetInterCalaireTeo()
        {
            Section swot = Sections.SingleOrDefault(w => w.Libelle == "RMISSIONINTERCALAIRE");
            DataSYVITECTeoIntercalaires i = null;
            if (swot != null)
            {
                i = new DataSYVITECTeoIntercalaires();
                // Only the count is read from this section.
                i.NbIntercalaires = swot.GetInt("NBREINTERCALAIRES", 0);

            }
            return i;
        }
        /// <summary>
        /// Returns null when section "RMISSION11" is absent. Each solution's five text fields are
        /// copied as stored at index j.
        /// </summary>
        internal static DataSYVITECTeoSuggestion GetSuggestionTeo()
        {
            Section suggTeo = Sections.SingleOrDefault(w => w.Libelle == "RMISSION11");
            DataSYVITECTeoSuggestion i = null;
            if (suggTeo != null)
            {
                i = new DataSYVITECTeoSuggestion();
                int j = 1;
                // Reads solutions up to the first blank title.
                while (!string.IsNullOrWhiteSpace(suggTeo.GetString("SOLUTIONTITRE", j)))
                {
                    i.LstSolutions.Add(new SolutionTEO
                    {
                        Titre = suggTeo.GetString("SOLUTIONTITRE", j),
                        Interlocuteur = suggTeo.GetString("SOLUTIONINTERLOC", j),
                        Caracteristique = suggTeo.GetString("SOLUTIONCARACTERISTIQUE", j),
                        Avantage = suggTeo.GetString("SOLUTIONAVANTAGE", j),
                        Benefice = suggTeo.GetString("SOLUTIONBENEFICE", j),
                    });
                    j++;
                }

            }
            return i;

        }

        //GRAPH
        #region  GRAPH FLUX
        internal static DataSYVITECGraphFlux GetGraphSYVITECFlux()
        {
            DataSYVITECGraphFlux i = new DataSYVITECGraphFlux();
            // Each period gives six chart points: start, start with revenues, midpoint, midpoint
            // with gap, end, and end with revenues blanked.
            Section periode = Sections.SingleOrDefault(w => w.Libelle == "04");
            // Sections "04", "06" and "07" are all required. Section "06" gives each period's
            // length in months. Section "07" gives the need and revenue series, indexed by month
            // from 1.
            Section periodeNomPeriode = Sections.SingleOrDefault(w => w.Libelle == "06");
            Section budget = Sections.SingleOrDefault(w => w.Libelle == "07");
            // j is the number of periods and k the number of resources. Each chart row has 4 + k
            // columns.
            int j = periode.GetInt("NOMBREPERIODES", 0);
            int k = periode.GetInt("NOMBRERESSOURCES", 0);
            // dates[p − 1] and duree[p − 1] hold the start and the length of period p.
            List<DateTime> dates = new List<DateTime>();
            List<int> duree = new List<int>();
            for (int b = 1; b <= j; b++)
            {
                dates.Add(periode.GetDate("TABDATEPERIODE", b));
                // Period lengths in months come from section "06".
                duree.Add(periodeNomPeriode.GetInt("DUREEPERIODEMOIS", b));
            }
            // Column layout: date, marker, need, annual gap vs need, then one column per resource.
            List<string> s = new List<string> { "Periodes", "", "Besoin", "Ecart annuel vs besoin" };
            for (int b = 1; b <= k; b++)
            {
                s.Add(periode.GetString("TABLIBRESSOURCES", b));
            }

            // The first entry is the header row. Every later entry carries a period object.
            i.PeriodeValueEntiere.Add(new UnePeriodeValues(s));
            for (int j1 = 1; j1 <= j; j1++)
            {
                // Built from the period's start date and length. The same object is attached to
                // all six points of this period.
                periodes derPer = new periodes(dates[j1 - 1], duree[j1 - 1]);
                // Index of the period's first month in the monthly series. It is the sum of the
                // earlier durations plus 1. Example: durations 24 and 36 give ind 25 for period 2.
                int ind = (duree.Where((value, index) => index < j1 - 1).Sum() + 1);

                // vals is reused and changed for all six points. Each Add receives a copy made by
                // ToList, so later changes do not affect points already added.
                string[] vals = new string[4 + k];
                vals[0] = dates[j1 - 1].ToString("dd/MM/yyyy");
                // "0" in column 1 marks only the first point of each period.
                vals[1] = "0";


                // A need that does not parse becomes "0", and besoin stays 0.
                vals[2] = int.TryParse(budget.GetString("SERIEBESOIN", ind).Trim(), out int besoin) ? besoin.ToString() : "0";
                // On this first point the gap and revenue cells are still null, because vals is a
                // new array for each period.
                i.PeriodeValueEntiere.Add(new UnePeriodeValues(vals.ToList(), derPer));

                // Second point: same date, marker cleared, and the revenue columns filled from
                // month ind. The need stays in vals[2].
                vals[1] = "";
                int totalRes = 0;
                for (int b = 1; b <= k; b++)
                {
                    // A revenue that does not parse counts as 0.
                    int.TryParse(budget.GetString("SERIEREVENU_" + b.ToString("00"), ind).Trim(), out int value);
                    vals[3 + b] = value.ToString();
                    totalRes += value;
                }
                vals[3] = null;
                i.PeriodeValueEntiere.Add(new UnePeriodeValues(vals.ToList(), derPer));
                // Midpoint month. Example: 24 months gives AddMonths(11).
                DateTime ax = dates[j1 - 1].AddMonths(((duree[j1 - 1] - 1) / 2));
                vals[0] = ax.ToString("dd/MM/yyyy");
                vals[1] = "";
                besoin = 0;
                // Parsed again so that besoin holds this period's need for the gap below.
                vals[2] = int.TryParse(budget.GetString("SERIEBESOIN", ind).Trim(), out besoin) ? besoin.ToString() : "0";
                i.PeriodeValueEntiere.Add(new UnePeriodeValues(vals.ToList(), derPer));

                vals[1] = "";
                totalRes = 0;
                // Revenues are read again from the same month ind, so these values equal the ones
                // on the second point.
                for (int b = 1; b <= k; b++)
                {
                    int.TryParse(budget.GetString("SERIEREVENU_" + b.ToString("00"), ind).Trim(), out int value);
                    vals[3 + b] = value.ToString();
                    totalRes += value;
                }
                // The gap is written only at the midpoint. The points before and after set it to
                // null.
                vals[3] = (totalRes - besoin).ToString();
                // Example: revenues of 3 000 and 1 500 with a need of 5 000 store a gap of −500 on
                // this midpoint.
                i.PeriodeValueEntiere.Add(new UnePeriodeValues(vals.ToList(), derPer));


                // Last month of the period, start + duration − 1.
                ax = dates[j1 - 1].AddMonths(duree[j1 - 1] - 1);
                vals[3] = null;
                vals[0] = ax.ToString("dd/MM/yyyy");

                // Fifth point: the end date, with revenues still filled.
                i.PeriodeValueEntiere.Add(new UnePeriodeValues(vals.ToList(), derPer));

                vals[1] = "";
                // Revenues are blanked on the closing point so series end between periods.
                for (int b = 1; b <= k; b++)
                {
                    vals[3 + b] = "";
                }
                // Sixth point: the same end date as the fifth, with the revenue cells emptied.
                i.PeriodeValueEntiere.Add(new UnePeriodeValues(vals.ToList(), derPer));
            }
            return i;
        }
        /// <summary>
        /// Month-by-month variant of the flux chart. There is one point per month, and the period
        /// object is attached only to the opening and closing points.
        /// </summary>
        public static DataSYVITECGraphFlux GetGraphSYVITECFlux2()
        {
            DataSYVITECGraphFlux i = new DataSYVITECGraphFlux();
            Section periode = Sections.SingleOrDefault(w => w.Libelle == "04");
            Section periodeNomPeriode = Sections.SingleOrDefault(w => w.Libelle == "06");
            Section budget = Sections.SingleOrDefault(w => w.Libelle == "07");
            int j = periode.GetInt("NOMBREPERIODES", 0);
            int k = periode.GetInt("NOMBRERESSOURCES", 0);
            List<DateTime> dates = new List<DateTime>();
            List<int> duree = new List<int>();
            for (int b = 1; b <= j; b++)
            {
                dates.Add(periode.GetDate("TABDATEPERIODE", b));
                duree.Add(periodeNomPeriode.GetInt("DUREEPERIODEMOIS", b));
            }
            List<string> s = new List<string> { "Periodes", "", "Besoin", "Ecart annuel vs besoin" };
            for (int b = 1; b <= k; b++)
            {
                s.Add(periode.GetString("TABLIBRESSOURCES", b));
            }

            i.PeriodeValueEntiere.Add(new UnePeriodeValues(s));
            for (int j1 = 1; j1 <= j; j1++)
            {
                periodes derPer = new periodes(dates[j1 - 1], duree[j1 - 1]);
                int ind = (duree.Where((value, index) => index < j1 - 1).Sum() + 1);

                string[] vals = new string[4 + k];
                // Dates in this variant show only month and year.
                vals[0] = dates[j1 - 1].ToString("MM/yyyy");
                vals[1] = "0";


                // Need and revenues are read once, from the period's first month ind, and reused
                // on every monthly point of the period.
                vals[2] = int.TryParse(budget.GetString("SERIEBESOIN", ind).Trim(), out int besoin) ? besoin.ToString() : "0";
                i.PeriodeValueEntiere.Add(new UnePeriodeValues(vals.ToList(), derPer));

                vals[1] = "";
                int totalRes = 0;
                for (int b = 1; b <= k; b++)
                {
                    int.TryParse(budget.GetString("SERIEREVENU_" + b.ToString("00"), ind).Trim(), out int value);
                    vals[3 + b] = value.ToString();
                    totalRes += value;
                }
                // One point per month d from 1 to duree. Each point is dated start + (d − 1)
                // months and carries null instead of the period object.
                for (int d = 1; d <= derPer.duree; d++)
                {
                    // The gap is shown on month duree/2 only, by integer division. Example: 24
                    // months gives month 12. A one-month period has no gap point.
                    if (d == derPer.duree / 2)
                    {
                        vals[3] = (totalRes - besoin).ToString();
                    }
                    else
                    {
                        vals[3] = null;
                    }
                    // Example: a start of 01/2020 with d = 3 gives "03/2020".
                    DateTime ax = dates[j1 - 1].AddMonths((d - 1));
                    vals[0] = ax.ToString("MM/yyyy");

                    i.PeriodeValueEntiere.Add(new UnePeriodeValues(vals.ToList(), null));

                }
                vals[1] = "";
                for (int b = 1; b <= k; b++)
                {
                    vals[3 + b] = "";
                }
                // The closing point keeps the last month's date and a null gap, empties the
                // revenues and carries the period object. With duree 0 the loop does not run, and
                // this point keeps the start date.
                i.PeriodeValueEntiere.Add(new UnePeriodeValues(vals.ToList(), derPer));
            }
            return i;
        }
        #endregion

        #region  GRAPH FLUX STOCK
        /// <summary>
        /// Builds a month series from section "09", dated from the start of period 1 in section
        /// "04". Both sections are required. Blank labels become a single space, except
        /// LibelleEvolStock, which becomes null. FLUX and EVOLSTOCK are passed through as stored.
        /// </summary>
        public static DataSYVITECGraphFluxStock GetGraphSYVITECFluxStock()
        {
            DataSYVITECGraphFluxStock i = new DataSYVITECGraphFluxStock();
            Section dataGraph = Sections.SingleOrDefault(w => w.Libelle == "09");
            Section periode = Sections.SingleOrDefault(w => w.Libelle == "04");
            DateTime dateDebut = periode.GetDate("TABDATEPERIODE", 1);

            int j = 1;
            // One point per month, read until the first index with no "STOCK" pair. Month j is the
            // first period start plus j−1 months.
            while (dataGraph.Pairs.SingleOrDefault(w => w.Index == j && w.Cle == "STOCK") != null)
            {
                string libPeriod = dataGraph.GetString("LIBPERIODE", j).Trim();
                string libStockEvol = dataGraph.GetString("LIBEVOLSTOCK", j).Trim();
                string libStock = dataGraph.GetString("LIBSTOCK", j).Trim();
                // The STOCK key provides both the loop condition and the event label.
                string libEventStock = dataGraph.GetString("STOCK", j).Trim();
                
                // Example: a first period starting 15/03/2020 gives "02/2021" for j = 12, since
                // that is AddMonths(11).
                i.Rows.Add(new DataSYVITECGraphFluxStock.SerieFluxStock
                {
                    Annee = dateDebut.AddMonths(j -1).ToString("MM/yyyy"),
                    LibellePeriode = string.IsNullOrWhiteSpace(libPeriod) ? " " : libPeriod,
                    EcartVsBesoin = dataGraph.GetString("FLUX", j),
                    EventsStock = string.IsNullOrWhiteSpace(libEventStock) ? " " : libEventStock,
                    EvolStock = dataGraph.GetString("EVOLSTOCK", j),
                    LibelleEvolStock = string.IsNullOrWhiteSpace(libStockEvol) ? null : libStockEvol,
                    LibelleStock = string.IsNullOrWhiteSpace(libStock) ? " " : libStock
                });
                j++;
            }
            return i;
        }
        #endregion

        #region  GRAPH FLUX SUCCESSION
        public static DataSYVITECGraphSuccession GetGraphSYVITECSuccession()
        {
            DataSYVITECGraphSuccession i = new DataSYVITECGraphSuccession();
            Section dataGraph = Sections.SingleOrDefault(w => w.Libelle == "09");
            Section periode = Sections.SingleOrDefault(w => w.Libelle == "04");
			DateTime dateDebut = periode.GetDate("TABDATEPERIODE", 1);

            int j = 1;
            // Same month series as the stock chart, plus the two DDS values per point.
            while (dataGraph.Pairs.SingleOrDefault(w => w.Index == j && w.Cle == "STOCK") != null)
            {
				string libPeriod = dataGraph.GetString("LIBPERIODE", j).Trim();
                string libStockEvol = dataGraph.GetString("LIBEVOLSTOCK", j).Trim();
                string libStock = dataGraph.GetString("LIBSTOCK", j).Trim();
                string libEventStock = dataGraph.GetString("STOCK", j).Trim();
                // DDS1 and DDS2 are trimmed, and a blank value is printed as a single space, like
                // the other labels.
                string dds1 = dataGraph.GetString("DDS1", j).Trim();
                string dds2 = dataGraph.GetString("DDS2", j).Trim();
                i.Rows.Add(new DataSYVITECGraphSuccession.SerieSuccession
                {
                    Annee = dateDebut.AddMonths(j -1).ToString("MM/yyyy"),
                    LibellePeriode = string.IsNullOrWhiteSpace(libPeriod) ? " " : libPeriod,
                    EcartVsBesoin = dataGraph.GetString("FLUX", j),
                    EventsStock = string.IsNullOrWhiteSpace(libEventStock) ? " " : libEventStock,
                    EvolStock = dataGraph.GetString("EVOLSTOCK", j),
                    LibelleEvolStock = string.IsNullOrWhiteSpace(libStockEvol) ? null : libStockEvol,
                    LibelleStock = string.IsNullOrWhiteSpace(libStock) ? " " : libStock,
					DDS1 = string.IsNullOrWhiteSpace(dds1) ? " " : dds1,
					DDS2 = string.IsNullOrWhiteSpace(dds2) ? " " : dds2
                });
                j++;
            }
            return i;
        }
		
        #endregion

        #region  GRAPH FLUX STOCK MOBILISABLE
        /// <summary>
        /// Reads section "09B" with the same per-month rules as the stock chart. Section "04" is
        /// still required, because the start date is read before the check for "09B".
        /// </summary>
        public static DataSYVITECGraphStockMobilisable GetGraphSYVITECStockMobilisable()
        {
            DataSYVITECGraphStockMobilisable i = new DataSYVITECGraphStockMobilisable();
            Section dataGraph = Sections.SingleOrDefault(w => w.Libelle == "09B");
            Section periode = Sections.SingleOrDefault(w => w.Libelle == "04");
            DateTime dateDebut = periode.GetDate("TABDATEPERIODE", 1);
            int j = 1;
            // This chart's section is optional. When it is absent the chart has no rows.
            if (dataGraph != null)
            {
                while (dataGraph.Pairs.SingleOrDefault(w => w.Index == j && w.Cle == "STOCK") != null)
                {
                    string libPeriod = dataGraph.GetString("LIBPERIODE", j).Trim();
                    string libStockEvol = dataGraph.GetString("LIBEVOLSTOCK", j).Trim();
                    string libStock = dataGraph.GetString("LIBSTOCK", j).Trim();
                    string libEventStock = dataGraph.GetString("STOCK", j).Trim();
                    
                    i.Rows.Add(new DataSYVITECGraphStockMobilisable.SerieFluxStock
                    {
                        Annee = dateDebut.AddMonths(j -1).ToString("MM/yyyy"),
                        LibellePeriode = string.IsNullOrWhiteSpace(libPeriod) ? " " : libPeriod,
                        EcartVsBesoin = dataGraph.GetString("FLUX", j),
                        EventsStock = string.IsNullOrWhiteSpace(libEventStock) ? " " : libEventStock,
                        EvolStock = dataGraph.GetString("EVOLSTOCK", j),
                        LibelleEvolStock = string.IsNullOrWhiteSpace(libStockEvol) ? null : libStockEvol,
                        LibelleStock = string.IsNullOrWhiteSpace(libStock) ? " " : libStock
                    });
                    j++;
                }
            }

            return i;
        }
        #endregion

        #region initialisation
        /// <summary>
        /// The catalogue is loaded once, on the first lookup that finds its file; until then every
        /// index gives null. SingleOrDefault gives null for an unknown index and throws if an index
        /// appears twice.
        /// </summary>
        private static DescriptionAccompagnement GetsDescription(int Index)
        {
            // The null check runs before every lookup. While the file is missing, each call tries
            // to load it again.
            if (Accompagements == null)
            {
                Import.InitListDescritionAccompagement();
            }
            return Accompagements?.SingleOrDefault(w => w.Index == Index);
        }

        /// <summary>
        /// Deserialises a JSON array into the list. A malformed file makes JsonConvert throw before
        /// the assignment, so the field keeps its previous value.
        /// </summary>
        private static void InitListDescritionAccompagement()
        {
            // The relative path is resolved against the process's current directory. If the file
            // is absent, Accompagements is not assigned.
            if (File.Exists("Template/DescriptionAccompagnement.json"))
            {
                // Read with the system default ANSI encoding rather than UTF-8.
                Accompagements = JsonConvert.DeserializeObject<List<DescriptionAccompagnement>>(File.ReadAllText("Template/DescriptionAccompagnement.json", System.Text.Encoding.Default));
            }

        }
        #endregion
    }
}
