/*
 * A chemistry quiz page draws a random element from a table of 118 elements and shows one of its
 * four facts: atomic number, symbol, name or atomic mass. The learner fills in the other three.
 * The pick handler starts a round and enables checking. The check handler scores each entry
 * through CheckField and updates the running grade. Handlers share currentElement, revealedIndex
 * and the counters hitt, rettsv and fjdm. The round count typed into Fjd ends the session, after
 * which only Hreinn is enabled to reset everything.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Xaml;
namespace Lotuk
{
    public partial class MainPage : ContentPage
    {
        public double eink=0;
        /// <summary>
        /// Running score in whole rounds: each correct guessed field adds a third, so three correct
        /// rounds give 3.0.
        /// </summary>
        public double rettsv=0;
        public int rangtsv=0;
        /// <summary>
        /// Number of rounds in the session, parsed from Fjd inside CheckField rather than when the
        /// session starts.
        /// </summary>
        public int fjdm;
        /// <summary>
        /// Rounds started so far, incremented by each pick and compared with fjdm to end the
        /// session.
        /// </summary>
        public int hitt;
        public int pitt;
        /// <summary>
        /// Holds null strings until the first pick; the disabled check button keeps it from being
        /// scored before then.
        /// </summary>
        private (string Sæti, string Tákn, string Heiti, string Atommassi) currentElement;
        private int revealedIndex;

        /// <summary>
        /// Index i holds the element with atomic number i + 1. Masses are kept as text, so
        /// bracketed values such as "[98]" must be typed with their brackets to match in
        /// CheckField.
        /// </summary>
        private readonly (string Sæti, string Tákn, string Heiti, string Atommassi)[] elements = {
    ("1", "H", "vetni","1.008" ),
    ("2", "He", "helín","4.0026" ),
    ("3", "Li", "lithín", "6.94" ),
    ("4", "Be", "beryllín", "9.0122" ),
    ("5", "B", "bór","10.81" ),
    ("6", "C", "kolefni", "12.011" ),
    ("7", "N", "nitur", "14.007" ),
    ("8", "O", "súrefni", "15.999" ),
    ("9", "F", "flúor", "18.998" ),
    ("10", "Ne", "neon","20.180"),
    ("11", "Na", "natríum", "22.990" ),
    ("12", "Mg", "magnesíum", "24.305" ),
    ("13", "Al", "ál", "26.982" ),
    ("14", "Si", "kísill", "28.085" ),
    ("15", "P", "fosfór", "30.974"),
    ("16", "S", "brennisteinn", "32.06" ),
    ("17", "Cl", "klór", "35.45" ),
    ("18", "Ar", "argon","39.948"),
    ("19", "K", "kalíum", "39.098" ),
    ("20", "Ca", "kalsíum", "40.078"),
    ("21", "Sc", "skandín", "44.956"),
    ("22", "Ti", "títan", "47.867" ),
    ("23", "V", "vanadín", "50.942" ),
    ("24", "Cr", "króm","51.996"),
    ("25", "Mn", "mangán", "54.938"),
    ("26", "Fe", "járn", "55.845"),
    ("27", "Co", "kóbalt", "58.933" ),
    ("28", "Ni", "nikkel","58.693"),
    ("29", "Cu", "kopar", "63.546" ),
    ("30", "Zn", "sink", "65.38" ),
    ("31", "Ga", "gallín","69.723"),
    ("32", "Ge", "germaníum", "72.630" ),
    ("33", "As", "arseník", "74.922" ),
    ("34", "Se", "selen", "78.971"),
    ("35", "Br", "bróm", "79.904" ),
    ("36", "Kr", "krýpton","83.798"),
    ("37", "Rb", "rubbídín", "85.468" ),
    ("38", "Sr", "strontíum", "87.62" ),
    ("39", "Y", "yttrín", "88.906" ),
    ("40", "Zr", "sirkon", "91.224"),
    ("41", "Nb", "níóbín", "92.906"),
    ("42", "Mo", "mólýbden","95.95"),
    ("43", "Tc", "tæknetín", "[98]" ),
    ("44", "Ru", "rúten", "101.07"),
    ("45", "Rh", "ródín", "102.91"),
    ("46", "Pd", "palladín", "106.42"),
    ("47", "Ag", "silfur", "107.87"),
    ("48", "Cd", "kadmín","112.41"),
    ("49", "In", "indín", "114.82" ),
    ("50", "Sn", "tin", "118.71"),
    ("51", "Sb", "antímón", "121.76" ),
    ("52", "Te", "tellúr", "127.60"),
    ("53", "I", "joð", "126.90" ),
    ("54", "Xe", "xenon","131.29"),
    ("55", "Cs", "sesín", "132.91" ),
    ("56", "Ba", "baríum", "137.33" ),
    ("57", "La", "lantan", "138.91"),
    ("58", "Ce", "serín", "140.12" ),
    ("59", "Pr", "praseódým", "140.91" ),
    ("60", "Nd", "neódým","144.24"),
    ("61", "Pm", "prómetín", "[145]" ),
    ("62", "Sm", "samarium", "150.36"),
    ("63", "Eu", "evrópíum", "151.96" ),
    ("64", "Gd", "gadolín", "157.25"),
    ("65", "Tb", "terbín", "158.93" ),
    ("66", "Dy", "dysprósín", "162.50" ),
    ("67", "Ho", "hólmín","164.93"),
    ("68", "Er", "erbín", "167.26"),
    ("69", "Tm", "túlmín", "168.93"),
    ("70", "Yb", "ytterbín", "173.05"),
    ("71", "Lu", "lútetín", "174.97"),
    ("72", "Hf", "hafnín", "178.49" ),
    ("73", "Ta", "tantal", "180.95" ),
    ("74", "W", "vólfram","183.84"),
    ("75", "Re", "renníum", "186.21"),
    ("76", "Os", "osmíum", "190.23" ),
    ("77", "Ir", "íridín", "192.22" ),
    ("78", "Pt", "platína","195.08"),
    ("79", "Au", "gull", "196.97" ),
    ("80", "Hg", "kvikasilfur", "200.59" ),
    ("81", "Tl", "tallín", "204.38" ),
    ("82", "Pb", "blý", "207.2" ),
    ("83", "Bi", "vismút", "208.98"),
    ("84", "Po", "pólón", "[209]" ),
    ("85", "At", "astat", "[210]" ),
    ("86", "Rn", "radon","[222]"),
    ("87", "Fr", "fransín", "[223]" ),
    ("88", "Ra", "radín", "[226]" ),
    ("89", "Ac", "aktin", "[227]"),
    ("90", "Th", "tórín", "232.04"),
    ("91", "Pa", "protaktin", "231.04" ),
    ("92", "U", "úran", "238.03" ),
    ("93", "Np", "neptún","[237]"),
    ("94", "Pu", "plúton", "[244]" ),
    ("95", "Am", "ameríkín", "[243]" ),
    ("96", "Cm", "kúrín", "[247]" ),
    ("97", "Bk", "berkelín", "[247]"),
    ("98", "Cf", "kalifornín", "[251]" ),
    ("99", "Es", "einsteinín", "[252]" ),
    ("100", "Fm", "fermín","[257]"),
    ("101", "Md", "mendelevín", "[258]" ),
    ("102", "No", "nóbelín", "[259]" ),
    ("103", "Lr", "lawrensín", "[266]" ),
    ("104", "Rf", "rutherfordín", "[267]" ),
    ("105", "Db", "dúbníum", "[268]" ),
    ("106", "Sg", "seaborgín","[269]"),
    ("107", "Bh", "borgín", "[270]" ),
    ("108", "Hs", "hassín", "[269]" ),
    ("109", "Mt", "meitnerín", "[278]" ),
    ("110", "Ds", "darmstadín", "[281]" ),
    ("111", "Rg", "róentgenín", "[282]" ),
    ("112", "Cn", "kópernísín","[285]"),
    ("113", "Nh", "nihónín", "[286]" ),
    ("114", "Fl", "fleróvín", "[289]" ),
    ("115", "Mc", "moskóvín", "[289]" ),
    ("116", "Lv", "livermórín", "[293]" ),
    ("117", "Ts", "tennessín", "[294]" ),
    ("118", "Og", "oganesson", "[294]" )
};
        public MainPage()
        {
            InitializeComponent();
            // The session defaults to a single round until the learner types another count.
            Fjd.Text = "1";
            hitt = 0;
            // Checking stays disabled until an element is picked, so the empty currentElement is
            // never scored.
            OnCheck.IsEnabled = false;
            // The pick button reads "Byrja" before the first round and is relabelled "Næsta" after
            // each check.
            OnPickVerb.Text = "Byrja";
            Hreinn.IsEnabled = false;
        }

        void OnPickVerbClicked(object sender, EventArgs e)
        {
            // Fjd is locked once a round starts, because CheckField re-reads it on every check and
            // a changed count would shift both the end test and the grade.
            Fjd.IsEnabled = false;
            hitt += 1;
            var rng = new Random();
            // rng.Next(Length) yields an index from 0 to 117, and elements can repeat across
            // rounds.
            currentElement = elements[rng.Next(elements.Length)];
            // Picks which of the four facts (0 Sæti, 1 Tákn, 2 Heiti, 3 Atommassi) is shown; the
            // other three are for the learner.
            revealedIndex = rng.Next(4); 

            // Clearing all entries before writing the shown fact keeps leftover answers from the
            // previous round from being graded.
            BaseEntry.Text = "";
            PastEntry.Text = "";
            PartEntry.Text = "";
            AtommEntry.Text = "";

            BaseFeedback.Text = "";
            PastFeedback.Text = "";
            PartFeedback.Text = "";
            AtommFeedback.Text = "";

            switch (revealedIndex)
            {
                case 0: BaseEntry.Text = currentElement.Sæti; break;
                case 1: PastEntry.Text = currentElement.Tákn; break;
                case 2: PartEntry.Text = currentElement.Heiti; break;
                case 3: AtommEntry.Text = currentElement.Atommassi; break;
            }
            // Blocking the next pick until this round is checked keeps hitt and the scored rounds
            // in step.
            OnPickVerb.IsEnabled = false;
            OnCheck.IsEnabled = true;
        }

        void OnCheckClicked(object sender, EventArgs e)
        {
            pitt += 1;
            CheckField(BaseEntry, BaseFeedback, currentElement.Sæti, revealedIndex == 0);
            CheckField(PastEntry, PastFeedback, currentElement.Tákn, revealedIndex == 1);
            CheckField(PartEntry, PartFeedback, currentElement.Heiti, revealedIndex == 2);
            CheckField(AtommEntry, AtommFeedback, currentElement.Atommassi, revealedIndex == 3);
            OnPickVerb.IsEnabled = true;
            // Example: with Fjd at 3, the third pick sets hitt to 3, so the third check disables
            // picking and enables the reset button.
            if(fjdm==hitt)
            {
                OnPickVerb.IsEnabled = false;
                Hreinn.IsEnabled = true;
            }
            // Grade on a 0–10 scale over the whole session, divided by the chosen round count
            // rather than rounds played so far. Example: 2 rounds and 4 correct fields give 4/3 /
            // 2 * 10 = 6.7.
            eink=Math.Round((rettsv/fjdm)*10, 1);
            // eink.ToString uses the current culture, so the decimal separator may show as a
            // comma.
            labeink.Text=eink.ToString();
            OnPickVerb.Text="Næsta";
            // Disabling check after one use stops a round from being scored twice, which would add
            // to rettsv again.
            OnCheck.IsEnabled = false;
        }
        void CheckField(Entry entry, Label label, string correctValue, bool isFilled)
        {
            // Fjd counts as one round, the start value, unless it holds a whole number above zero.
            // It is read here, so the fjdm comparison and the grade in OnCheckClicked depend on the
            // CheckField calls running first.
            if (!Int32.TryParse(Fjd.Text, out fjdm) || fjdm < 1)
            {
                fjdm = 1;
            }
            // The shown fact is marked as given and never scored, so each round has at most three
            // scoring fields.
            if (isFilled)
            {
                label.Text = "Gefin";
                label.TextColor = Colors.Green;
                return;
            }

            // The comparison trims the answer and ignores case, so " he " matches "He". A null
            // Text makes the ?. chain yield null, which is not true, so the field counts as wrong.
            if (entry.Text?.Trim().Equals(correctValue, StringComparison.OrdinalIgnoreCase) == true)
            {
                label.Text = "✔️ Rétt";
                label.TextColor = Colors.Green;
                // Each round scores at most three guessed fields, so a fully correct round adds 1.
                rettsv+=1.0/3;
            }
            else
            {
                // A wrong answer shows the stored value verbatim, including brackets on masses.
                label.Text = $"❌ Rangt (Rétt er: {correctValue})";
                label.TextColor = Colors.Red;
            }
        }
        /// <summary>
        /// Resets the session so a new round count can be entered: the score, grade, round counter,
        /// fields and feedback are cleared. fjdm is left as is and is re-read from Fjd at the next
        /// check.
        /// </summary>
        void OnHreinnClicked(object sender, EventArgs e)
        {
            Fjd.Text = "1";
            hitt = 0;
            eink=0;
            rettsv=0;
            OnCheck.IsEnabled = false;
            BaseEntry.Text = "";
            PastEntry.Text = "";
            PartEntry.Text = "";
            AtommEntry.Text = "";
            labeink.Text="";
            BaseFeedback.Text = "";
            PastFeedback.Text = "";
            PartFeedback.Text = "";
            AtommFeedback.Text = "";
            // Re-enabling the pick button and Fjd returns the page to the state the constructor
            // sets up.
            OnPickVerb.IsEnabled = true;
            OnPickVerb.Text = "Byrja";
            Hreinn.IsEnabled = false;
            Fjd.IsEnabled = true;
            // Resets the nafn label to its prompt text.
            nafn.Text = "Nafn/nöfn:";
        }
    }
}
