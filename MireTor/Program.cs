/*
 * Runs one command-line action and reports its outcome as text. The first argument picks the
 * branch: IMG to IMG4 draw images from a data file, IMP, IMP2, TEO, TEOM and RGPD produce
 * documents through GImpression, and UPSYS TOKEN, SEND and CONNECT go through GLiaison. Each
 * branch leaves its message in the shared static field ret, which WriteResult prints and saves to
 * result.txt after the switch. Exceptions from any branch are caught, and their message becomes
 * ret. Step timings from TimeWatcher are then written to timers.txt.
 */
using System;
using System.IO;
using System.Linq;

namespace MireTor
{
	static class Program
	{
		/// <summary>
		/// Result text shared by every branch, GetErrorContent and WriteResult. It starts as null,
		/// and UPSYS CONNECT never assigns it.
		/// </summary>
		private static string ret;

		[STAThread]
		static void Main(string[] args)
		{
			Bibliotheque_Impression.TimeWatcher.Start("Initilisation");

			if (args.Length > 0)
			{
				// Only the command name is trimmed and uppercased. The later arguments go through
				// MJParam, which drops surrounding quotes and keeps their case.
				args[0] = args[0].Trim().ToUpper();
				GImpression gImpression = new GImpression();
				GLiaison gLiaison = new GLiaison();
				// Argument counts are not checked for the IMG and RGPD commands. Too few arguments
				// throw when args is indexed, and the catch turns that into the result message.
				if (args.Length > 1)
					args[1] = MJParam(args[1]);
				if (args.Length > 2)
					args[2] = MJParam(args[2]);
				try
				{
					switch (args[0])
					{
						case "IMG" :
							if (!File.Exists(args[1]))
							{
								ret = "Le fichier source n'éxiste pas ou n'est pas accessible";
							}
							else
							{
								gImpression.ImageGraphFlux(args[1], args[2]);
								// GImpression reports through Retour. A blank Retour keeps the
								// earlier ret, which is still null on this path.
								if(!string.IsNullOrWhiteSpace(gImpression.Retour))
									ret = gImpression.Retour;
							}
							break;
						case "IMG2":
							if(!File.Exists(args[1]))
							{
								ret = "Le fichier source n'éxiste pas ou n'est pas accessible";
							}
							else
							{
								gImpression.ImageGraphFluxStock(args[1], args[2]);
								if (!string.IsNullOrWhiteSpace(gImpression.Retour))
									ret = gImpression.Retour;
							}
							break;
						case "IMG3":
							if (!File.Exists(args[1]))
							{
								ret = "Le fichier source n'éxiste pas ou n'est pas accessible";
							}
							else
							{
								gImpression.ImageGraphStockMobilisable(args[1], args[2]);
								if (!string.IsNullOrWhiteSpace(gImpression.Retour))
									ret = gImpression.Retour;
							}
							break;
						case "IMG4":
							if (!File.Exists(args[1]))
							{
								ret = "Le fichier source n'éxiste pas ou n'est pas accessible";
							}
							else
							{
								gImpression.ImageGraphSuccession(args[1], args[2]);
								if (!string.IsNullOrWhiteSpace(gImpression.Retour))
									ret = gImpression.Retour;
							}
							break;

						case "IMP":
						case "IMP2":
							// The fourth argument is the output type. Any count other than exactly
							// four shows the usage text, and so does a type other than PDF or DOC
							// after unquoting and uppercasing. For example, "pdf" becomes PDF and
							// is accepted.
							var typeDoc = args.Length > 3 ? MJParam(args[3]).ToUpper() : "";
							if (args.Length != 4 || !new[] { "PDF", "DOC" }.Contains(typeDoc))
							{
								GetErrorContent();
								break;
							}
							if (!File.Exists(args[1]))
							{
								ret = "Le fichier source n'éxiste pas ou n'est pas accessible";
							}
							else
							{
								// The last argument is true for IMP and false for IMP2, which is
								// the only difference between the two commands.
								gImpression.ImpressionDoc(args[1], args[2], typeDoc == "PDF" ? GImpression.ETypeFichier.PDF : GImpression.ETypeFichier.DOC, args[0] == "IMP");
								if (!string.IsNullOrWhiteSpace(gImpression.Retour))
									ret = gImpression.Retour;
							}
							break;

						case "TEO":
						case "TEOM":
							typeDoc = args.Length > 3 ? MJParam(args[3]).ToUpper() : "";
							if (args.Length != 4 || !new[] { "PDF", "DOC" }.Contains(typeDoc))
							{
								GetErrorContent();
								break;
							}
							if (!File.Exists(args[1]))
							{
								ret = "Le fichier source n'existe pas ou n'est pas accessible";
							}
							else
							{
								// The command name is put in ret first, so it stays the result
								// when ImpressionDocTeo leaves Retour blank; null plus "TEO" gives
								// "TEO".
								ret += args[0];
								gImpression.ImpressionDocTeo(args[1], args[2], typeDoc == "PDF" ? GImpression.ETypeFichier.PDF : GImpression.ETypeFichier.DOC, args[0]);
								if (!string.IsNullOrWhiteSpace(gImpression.Retour))
									ret = gImpression.Retour;
							}
							break;
						case "RGPD":
							if (!File.Exists(args[1]))
							{
								ret = "Le fichier source n'existe pas ou n'est pas accessible";
							}
							else
							{
								ret += args[0];
								gImpression.ImpressionDocRGPD(args[1], args[2], GImpression.ETypeFichier.PDF, args[0]);
								if (!string.IsNullOrWhiteSpace(gImpression.Retour))
									ret = gImpression.Retour;
							}
							break;
						case "UPSYS":
							// args[1] was already unquoted by MJParam, so a quoted subcommand
							// still matches.
							switch (args[1].ToUpper())
							{
								case "TOKEN":
									if (args.Length == 5)
									{
										// args[3] and args[4] are only unquoted here, because the
										// earlier MJParam calls covered just args[1] and args[2].
										gLiaison.GetToken(args[2], MJParam(args[3]), MJParam(args[4]));
										ret = gLiaison.Resultat;
									}
									else
									{
										GetErrorContent();
									}
									break;
								case "SEND":
									if (args.Length == 4)
									{
										// Guid.Parse throws a FormatException on a malformed
										// token, and the outer catch reports its message.
										gLiaison.Send(Guid.Parse(args[2]), MJParam(args[3]));
										ret = gLiaison.Resultat;
									}
									else
									{
										GetErrorContent();
									}
									break;
								case "CONNECT":
									gLiaison.Connect(Guid.Parse(args[2]));
									break;
								default:
									GetErrorContent();
									break;
							}
							break;
						default:
							GetErrorContent();
							break;
					}
				}
				catch (Exception ex)
				{
					ret = ex.Message;
				}
				WriteResult();
			}
			else
			{
				GetErrorContent();
				WriteResult();
			}

			Bibliotheque_Impression.TimeWatcher.Stop();

			// The total is the sum of the steps' ticks.
			string tim = "Total: " + new TimeSpan(Bibliotheque_Impression.TimeWatcher.LstResult.Sum(w => w.Item1.Ticks)).ToString("G");
			foreach (Tuple<TimeSpan, string> result in Bibliotheque_Impression.TimeWatcher.LstResult)
			{
				tim += Environment.NewLine + result.Item2 + ": " + result.Item1.ToString("G");
			}

			// Relative paths resolve against the working directory, so timers.txt and result.txt
			// land wherever the program is started.
			File.WriteAllText(".\\timers.txt", tim);
		}

		private static void WriteResult()
		{
			Console.Write(ret);
			Console.WriteLine("");
			Console.WriteLine("Un fichier result.txt a été généré");
			File.WriteAllText(".\\result.txt", ret);
		}

		/// <summary>
		/// Replaces ret with the usage text by default. With clear set to false, the text is
		/// appended after a blank line to what ret already held.
		/// </summary>
		private static void GetErrorContent(bool clear = true)
		{
			if (clear)
			{
				ret = "";
			}
			else
			{
				ret += Environment.NewLine;
			}

			ret += Environment.NewLine + "params invalides";
			ret += Environment.NewLine + "Paramêtres possibles :";
			ret += Environment.NewLine;
			ret += Environment.NewLine + "IMP \"chemin du fichier de données\" \"chemin du document a généré\" TypeDocument(doc/pdf)";
			ret += Environment.NewLine + "IMG \"chemin du fichier de données\" \"chemin du document a généré.png\" ";
			ret += Environment.NewLine + "IMG2 \"chemin du fichier de données\" \"chemin du document a généré.png\" ";
			ret += Environment.NewLine + "TEST \"chemin du document à générer\" TypeDocument(doc/pdf)";
			ret += Environment.NewLine + "UPSYS TOKEN LoginCabinet LoginUtilisateur MotDePasse";
			ret += Environment.NewLine + "UPSYS SEND TokenUtilisateur \"chemin du fichier à importer\"";
			ret += Environment.NewLine + "UPSYS CONNECT TokenUtilisateur";
		}

		/// <summary>
		/// Trims the string, then removes at most one leading and one trailing double quote. For
		/// example, `  "C:\data.xml" ` gives C:\data.xml, and a lone quote becomes an empty string.
		/// </summary>
		private static string MJParam(this string src)
		{
			string ret = src.Trim();
			if (ret.StartsWith("\""))
				ret = ret.Substring(1);
			if (ret.EndsWith("\""))
				ret = ret.Substring(0, ret.Length - 1);
			return ret;
		}
	}
}
