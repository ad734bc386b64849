/*
 * Builds machine schedules for jobs made of chained operations, using a heuristic list scheduler.
 * Callers register jobs with SetJobParams, then operations, free windows, and operator and
 * resource availability, then call PrepareData, which unrolls deferred calendar entries, resolves
 * successor links and sizes the machine set. Serialize then makes one scheduling run per
 * comparison program. In each run PreSerialize rebuilds working copies and seeds a priority heap,
 * and DoSerialization pops items and either places them on a machine or requeues them at a later
 * start (or an earlier one for backward jobs); Evaluate then scores the plan. The best plan's
 * start, machine and time lists are kept and read back through the Retrieve methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Harmonogramowanie.Exceptions;
using DevExpress.XtraScheduler;

namespace Harmonogramowanie
{
    /// <summary>
    /// Szeregowanie operacji na maszynach
    /// </summary>
    public class Serializer : ISerializer
    {
        // cmp() aliases
        private const int P_NOP = 0;        // Koniec programu
        private const int P_STATE = 1;      // Sprawdza fragment
        private const int P_START = 2;      // Szerzej
        private const int P_PRIO = 3;
        private const int P_TOL = 4;
        private const int P_TIME = 5;
        private const int P_DEADLINE = 6;
        private const int P_NOCHILDS = 7;
        private const int P_LESSMACH = 8;
        /// <summary>
        /// P_RANDCMP entries never reach cmp. PreSerialize replaces each one with rnd.Next(P_STATE,
        /// P_LESSMACH), and because that upper bound is exclusive the drawn criterion is 1 to 7, so
        /// P_LESSMACH is never drawn.
        /// </summary>
        private const int P_RANDCMP = 9;    // Losuj

        #region members
        /// <summary>
        /// Used only to draw the random criteria that replace P_RANDCMP entries in PreSerialize.
        /// </summary>
        private Random rnd = new Random();
        /// <summary>
        /// Chooses how S_OLD operations behave in a run. With 0 they are queued like new ones from
        /// their job start and may take any machine. With 1 PreSerialize queues them per recorded
        /// segment and they are pinned to their recorded starts and machines, acting as blocks.
        /// Serialize sets this from its old argument.
        /// </summary>
        private int update = 0;

        /// <summary>
        /// Job number per operation slot; -1 marks free-window operations and others without a job,
        /// which use the -1 entries the constructor creates.
        /// </summary>
        private int[] job = new int[3];                   // tablica z nr jobów, do których należą poszczególne operacje
        private int[] oper = new int[3];                    // tablica z nr operacji
        /// <summary>
        /// Built by PrepareData: it maps PTag(job, oper) to the slot index. UpdateOperation and
        /// RetrieveData find slots through it, so an operation must have gone through PrepareData
        /// before these can reach it.
        /// </summary>
        private Hashtable deoper = null;             // unikalny klucz -> nr operacji w tablicy
        /// <summary>
        /// Full processing time per slot, in the same ticks the calendar expansion and the trace
        /// output use as DateTime ticks.
        /// </summary>
        private long[] time = new long[3];                         // czasy operacji
        /// <summary>
        /// Delay added to the end of the predecessor, or to the job start for an operation with no
        /// predecessor, before this operation may begin. For free windows it holds the window
        /// start.
        /// </summary>
        private long[] offset = new long[3];                       // przesunięcia 
        /// <summary>
        /// Slot index of the successor in the same job, or -1 for the last operation; PrepareData
        /// rebuilds it from r_next.
        /// </summary>
        private int[] next;                                 // po korekcie
        /// <summary>
        /// Successor operation number as the caller gave it; the Retrieve methods return it
        /// unchanged.
        /// </summary>
        private int[] r_next = new int[3];                  // bez korekty
        /// <summary>
        /// Recorded per-segment starts. Pinned old operations reuse them when update is nonzero,
        /// and free windows take their position from them.
        /// </summary>
        private List<long>[] oldstart = new List<long>[3];  // "historyczne czasy rozpoczęcia"
        protected List<int>[] oldmachine = new List<int>[3];  // "historyczne nr. maszyn"
        /// <summary>
        /// Machine numbers each operation may use; a free window has exactly one.
        /// </summary>
        private int[][] machines = new int[3][];   // tablica dostępnych maszyn
        /// <summary>
        /// Keyed by job number, like tol, prio, jobstart and split below; the -1 entry holds
        /// Int64.MaxValue, so jobless operations are never late.
        /// </summary>
        private Hashtable deadline = new Hashtable();// Terminy jobów
        /// <summary>
        /// A tolerance of -1 means the job gets no lateness penalty in Evaluate and is sorted after
        /// the other jobs under P_TOL.
        /// </summary>
        private Hashtable tol = new Hashtable();     // Tolerancja jobów
        /// <summary>
        /// A higher value goes first under P_PRIO; a negative value makes PreSerialize plan the job
        /// backwards from its deadline.
        /// </summary>
        private Hashtable prio = new Hashtable();    // Priorytety jobów
        /// <summary>
        /// Created only by SetJobParams; PrepareData writes the -1 key, so at least one job must be
        /// set before PrepareData runs.
        /// </summary>
        private Hashtable jobstart;                  // Początki jobów
        /// <summary>
        /// Per job: whether SelectBestMachine may cut an operation where a block overlaps it.
        /// </summary>
        private Dictionary<int, bool> split = new Dictionary<int,bool>(); // Czy operacja jest podzielna

        /// <summary>
        /// Appointments stored by AddMachinePauseX and AddOperatorX; Expand unrolls them once and
        /// resets both to null.
        /// </summary>
        private LinkedList<AppInfo> pausesToExpand = null;
        private LinkedList<AppInfo> operToExpand = null;
    /// <summary>
    /// Klasa pomocnicza używana w <c>ExpandOperators</c> i <c>ExpandPauses</c>
    /// </summary>
    private class AppInfo
    {
       /// <summary>
       /// For operators, id becomes the operator id and excl its exclusive flag; ExpandPauses reads
       /// only app and machinenr.
       /// </summary>
       public DevExpress.XtraScheduler.Appointment[] app; public int id; public int machinenr; public bool excl;
    }
        // status operacji

        public static int S_NORMAL = 0;     // nowa
        public static int S_OLD = 1;        // "stara"
        public static int S_PAUSE = 2;      // wolne okno
        public static int S_REVERSE = 3;    // w tył
        public static int S_NEW = S_NORMAL;  // nowa (the preview's name for S_NORMAL)
        public static int S_SPLIT = 4;      // podzielona; this engine does not set it, its fragments keep S_NORMAL
        /// <summary>
        /// State per slot. PreSerialize rewrites S_NORMAL to S_REVERSE for jobs with negative
        /// priority, and the change stays for the later runs of the same Serialize call.
        /// </summary>
        private int[] state = new int[3];   // status

        /// <summary>
        /// Called after each run with the run index and the step total; a true result makes
        /// Serialize throw AbortedException.
        /// </summary>
        public event ProgressNotifyEvent ProgressNotify;

        #endregion members

        #region service

        // tablica z metodami porównania
        private int[,] programs = 
        {
          // wolne okna * oldtime * priority * tolerance jobów * długość operacji * deadline jobów
          // `do rozdzielenia` *  liczba dostępnych maszyn  * robienie rzeczy losowych, jeżeli wszystko inne jest identyczne
            {1, 2, 3,  8, 6, 4, 5, 7},
            {1, 2, 3,  7, 5, 6, 4, 8},
            {1, 2, 7,  8, 5, 6, 3, 4},
            {1, 2, 7,  3, 5, 8, 4, 6},
            {1, 2, 5,  8, 6, 4, 3, 7},
            {1, 2, 5,  7, 3, 6, 8, 4},
            {1, 2, 5,  6, 4, 7, 3, 8},
            {1, 2, 6,  3, 8, 5, 7, 4},
            {1, 2, 6,  7, 8, 4, 5, 3},
            {1, 2, 5,  9, 9, 9, 9, 9},
            {1, 2, 9,  9, 9, 9, 9, 9},
            {1, 2, 5,  9, 9, 9, 9, 9},
            {1, 2, 7,  9, 9, 9, 9, 9},
            {1, 2, 6,  9, 9, 9, 9, 9},
            {1, 2, 5,  3, 9, 9, 9, 9},
            {1, 2, 3,  9, 9, 9, 9, 9},
            {1, 2, 5,  6, 9, 9, 9, 9},
            {1, 2, 3,  9, 9, 9, 9, 9},
            {1, 2, 9,  9, 9, 9, 9, 9}
        };

        // Miejsce na kupkę
        private Operation[] heap;

        // Wskaźnik zajętości maszyn
        private long[] zajetosc;

        // minimalny czas wykonania jakiejś operacji wynikający z podziału na segmenty
        private long[] minstart;

        // liczba niezaszeregowanych poprzedników operacji
        private int[] childs;

        // operacje, ktore naleza do wolnych okien. za kazdym razem obliczane na nowo
        private System.Collections.ArrayList pause = null;

        // tablica czasów ostatniej operacji dla danej maszyny
        private long[] lastop;


        // wynikowe rozpoczęcia operacji
        private List<long>[] start = new List<long>[3];

        // na których maszynach szeregowane są operacje w wynikowej "start"
        private List<int>[] machine = new List<int>[3];

        // czasy operacji w wynikowej tablicy
        private List<long>[] stime = new List<long>[3];

        // "stare" czasy operacji
        private List<long>[] oldstime = new List<long>[3];


        // dosyć skomplikowana kolejka priorytetowa dla operacji
        private Dictionary<int, List<Operator>> operators = new Dictionary<int, List<Operator>>();
        /// <summary>
        /// Display copies of the operator windows, unrolled on demand by Operators(); PreSerialize
        /// sets this to null so it is built again after a run.
        /// </summary>
        private Dictionary<int, List<Operator>> operators_vis = null;
        /// <summary>
        /// Per-run working copies of the operator windows, keyed by machine. SerializeJob trims,
        /// removes and splits their Operator objects as operations consume operator time.
        /// </summary>
        private Dictionary<int, List<Operator>> operators_tmp = null;
        /// <summary>
        /// Master resource windows per machine as registered by AddResource; runs work only on the
        /// copies in resources_tmp.
        /// </summary>
        private Dictionary<int, List<Operator>> resources = new Dictionary<int,List<Operator>>();
        private Dictionary<int, List<Operator>> resources_vis = null;
        private Dictionary<int, List<Operator>> resources_tmp = null;

        // liczba operacji w tablicach
        private int operations_cnt = 0;       

        // Liczba maszyn
        private int machine_cnt;                

        // rozmiar kolejki (kupki uporządkowanej)
        private int heap_size = 0;              

        // liczba operacji w kolejce
        private int heap_count = 0;

        //Tablica zawierająca aktualny wybrany program
        private int[] program;              
        
        #region funkcje szeregujace

        /// <summary>
        /// Algorytm szeregowania. Dla każdej iteracji wybiera kolejny program porównania
        /// @see PreSerialize() , @see DoSerialization()
        /// </summary>
        /// <param name="iter"> Liczba iteracji algorytmu porównania </param>
        /// <param name="old"> Wartość uwzględniania "starych" danych</param>
        public void Serialize(int iter, int old)
        {
            // Rejected runs score long.MinValue, and the best is replaced only on a strictly
            // greater score, so a rejected run is never kept. If every run is rejected,
            // bestsolution stays at MinValue and the exception below is thrown.
            long bestsolution = Int64.MinValue;             // oceniający czas wykonania dla najlepszego rozwiązania
            // The best arrays hold references to the per-operation lists. Those lists stay intact
            // because PreSerialize gives every slot fresh lists at the start of the next run
            // instead of clearing the old ones.
            List<long>[] beststart = new List<long>[(start.Length)];           // tablica najlepszych wyników start
            List<int>[] bestmachine = new List<int>[(machine.Length)];     // tablica najlepszych wyników machine
            List<long>[] besttime = new List<long>[(time.Length)];             // tablica najlepszych wyników stime

            // iter 0 or -1 means one run per row of programs (19 rows). A larger iter repeats the
            // last row, because PreSerialize clamps the row index.
            if (iter == 0) iter = programs.GetLength(0);
            if (iter == -1) iter = programs.GetLength(0);
            // With old 0 or above, every run uses update = old and progress is reported over iter
            // steps.
            if (old == 0 || old > 0)
            {
                update = old;
                for (int i = 0; i < iter; i++)
                {
                    PreSerialize(i);
                    long mccost;
                    int retcode = DoSerialization();
                    if (retcode == 1) mccost = long.MinValue;
                    else mccost = Evaluate();

                    if (mccost > bestsolution)
                    {
                        bestsolution = mccost;
                        start.CopyTo(beststart, 0);
                        machine.CopyTo(bestmachine, 0);
                        stime.CopyTo(besttime, 0);
                    }
                    if (ProgressNotify != null)
                        if (ProgressNotify(i, iter))
                            throw new Harmonogramowanie.Exceptions.AbortedException();
                }
            }
            // With old -1, all programs are first tried with old operations pinned (update 1), and
            // progress is reported over iter * 2 steps.
            if (old == -1)
            {
                update = 1;
                for (int i = 0; i < iter; i++)
                {
                    PreSerialize(i);
                    long mccost;
                    int retcode = DoSerialization();
                    if (retcode == 1) mccost = long.MinValue;
                    else mccost = Evaluate();

                    if (mccost > bestsolution)
                    {
                        bestsolution = mccost;
                        start.CopyTo(beststart, 0);
                        machine.CopyTo(bestmachine, 0);
                        stime.CopyTo(besttime, 0);
                    }
                    if (ProgressNotify != null)
                        if (ProgressNotify(i, iter * 2))
                            throw new Harmonogramowanie.Exceptions.AbortedException();
                }
                // If the best pinned plan is late (negative score) or every pinned run failed, all
                // programs run again with old operations replanned (update 0). A replanned run
                // replaces the pinned best only when it scores higher: a pinned best of -60 loses
                // to a replanned run scoring 10.
                if (bestsolution < 0)
                {
                    update = 0;
                    for (int i = 0; i < iter; i++)
                    {
                        PreSerialize(i);
                        long mccost;
                        int retcode = DoSerialization();
                        if (retcode == 1) mccost = long.MinValue;
                        else mccost = Evaluate();

                        if (mccost > bestsolution)
                        {
                            bestsolution = mccost;
                            start.CopyTo(beststart, 0);
                            machine.CopyTo(bestmachine, 0);
                            stime.CopyTo(besttime, 0);
                        }
                        if (ProgressNotify != null)
                            if (ProgressNotify(iter + i, iter * 2))
                                throw new Harmonogramowanie.Exceptions.AbortedException();
                    }
                }
            }

            if (bestsolution == Int64.MinValue)
            {
                // badoper holds the operation that the last failing run could not keep in place.
                throw new Harmonogramowanie.Exceptions.ConstraintsFailureException(job[badoper], oper[badoper]);
            }


            // The best plan's lists become the result, and the last run's working lists are
            // dropped.
            start = beststart;
            machine = bestmachine;
            stime = besttime;
            
            // Machine load and last end are recomputed from the adopted plan, because the arrays
            // left by the last run describe that run, not the best one. Afterwards zajetosc holds
            // total scheduled time per machine: segments of 30 and 20 on machine 1 ending at 80
            // and 140 give used 50 and lastoper 140.
            zajetosc = new long[machine_cnt];
            lastop = new long[machine_cnt];
            
            for (int i=0; i<operations_cnt; i++)
            {
                if (machine[i].Count > 0)
                {
                    for (int mach=0; mach<machine[i].Count; mach++)
                    {
                        zajetosc[machine[i][mach]] += stime[i][mach];
                        if (lastop[machine[i][mach]] < start[i][mach] + stime[i][mach])
                                lastop[machine[i][mach]] = start[i][mach] + stime[i][mach];
                    }
                }
            }

        }

        /// <summary>
        /// Scores the current run; higher is better. For each placed operation of a job whose
        /// tolerance is not -1, the end is the last segment start plus the full operation time.
        /// Lateness past the deadline subtracts its length, and lateness past deadline plus
        /// tolerance subtracts three times that excess. With deadline 100, tolerance 20 and end 130
        /// the score is -30 - 3*10 = -60.
        /// </summary>
        private long Evaluate()
        {
            long bestsol = 0;
            for (int i = 0; i < operations_cnt; i++)
                if (job[i] >= 0 && ((long)tol[job[i]] != -1))
                {
                    if (start[i].Count > 0)
                    {
                        if (start[i].Count > 0 && (long)deadline[job[i]] < start[i][start[i].Count - 1] + time[i])
                        {
                            bestsol -= start[i][start[i].Count - 1] + time[i] - (long)deadline[job[i]];
                        }
                        if ((long)tol[job[i]] + (long)deadline[job[i]] < start[i][start[i].Count - 1] + time[i])
                        {
                            bestsol -= 3 * (start[i][start[i].Count - 1] + time[i] - ((long)tol[job[i]] + (long)deadline[job[i]]));
                        }
                    }
                }

            // Penalties only subtract, so 0 here means no job is late. Such a plan is scored
            // instead by slack: the sum over placed job operations of deadline minus end, so
            // earlier finishes score higher. Two operations ending 20 and 5 before their deadlines
            // score 25.
            if (bestsol == 0)
                for (int i = 0; i < operations_cnt; i++)
                {
                    if (start[i].Count <= 0) continue;
                    if (job[i] < 0)
                        continue;
                    bestsol += ((long)deadline[job[i]]) - (start[i][start[i].Count - 1] + time[i]);
                }
            return bestsol;
        }

        // Czynności pomocnicze dla kolejki priorytetowej operacji (kupki)

        private int parent(int i){ return i/2; }
        /// <summary>
        /// The heap is 1-based: slot 0 is unused, the children of i are 2i and 2i+1, and the parent
        /// is i/2.
        /// </summary>
        private int left(int i){ return 2 * i; }
        private int right(int i){ return 2 * i + 1; }
        
        // cmp(): 
        // a>b -> wartość dodatnia. 
        // a<b -> wartość ujemna. 
        // a==b -> sortowanie niestabilne.
        private int cmp(Operation x, Operation y)
        {
            // Walks the selected program's criteria in order, and the first criterion that
            // separates x and y decides. A negative result keeps x nearer the heap top, so x is
            // dequeued first. Every row starts with P_STATE and then P_START, so later criteria
            // order only items that P_STATE leaves tied and that have equal starts.
            for ( int i = 0 ; i < program.Length; i++ )
            {
                switch (program[i])
                {
                    // Wg nadchodzącego tablicy programów
                    case P_STATE:
                        // Blocks and backward items come before new ones. S_PAUSE and S_OLD come
                        // before S_REVERSE, S_REVERSE before S_NORMAL, and S_PAUSE before
                        // S_NORMAL. With update 0 a pause comes before an old item and old versus
                        // new is left to later criteria; otherwise old comes before new and pause
                        // versus old is left open.
                        if ( state[x.oper_id] == state[y.oper_id] )
                            break;
                        if (state[x.oper_id] == S_NORMAL && state[y.oper_id] == S_REVERSE) return 1;
                        if (state[x.oper_id] == S_OLD && state[y.oper_id] == S_REVERSE) return -1;
                        if (state[x.oper_id] == S_PAUSE && state[y.oper_id] == S_REVERSE) return -1;
                        if (state[y.oper_id] == S_NORMAL && state[x.oper_id] == S_REVERSE) return -1;
                        if (state[y.oper_id] == S_OLD && state[x.oper_id] == S_REVERSE) return 1;
                        if (state[y.oper_id] == S_PAUSE && state[x.oper_id] == S_REVERSE) return 1;
                        if (state[x.oper_id] == S_PAUSE && state[y.oper_id] == S_NORMAL) return -1;
                        if (state[x.oper_id] == S_NORMAL && state[y.oper_id] == S_PAUSE) return 1;

                        if (update == 0)
                        {
                            if (state[x.oper_id] == S_PAUSE && state[y.oper_id] == S_OLD) return -1;
                            if (state[x.oper_id] == S_OLD && state[y.oper_id] == S_PAUSE) return 1;
                        }
                        else
                        {
                            if (state[x.oper_id] == S_OLD && state[y.oper_id] == S_NORMAL) return -1;
                            if (state[x.oper_id] == S_NORMAL && state[y.oper_id] == S_OLD) return 1;
                        }

                        break;
                    // Earlier start first, except that when x is a backward item the later start
                    // comes first, so backward planning moves from the deadline towards the job
                    // start. Only x's state is checked.
                    case P_START:
                        if (state[x.oper_id] == S_REVERSE)
                        {
                             if (x.start > y.start) return -1;
                             if (x.start < y.start) return 1;
                        }
                        if (x.start > y.start) return 1;
                        if (x.start < y.start) return -1;
                        break;
                    // Higher job priority first. The values are unboxed as int, so each job
                    // compared here needs a prio entry; AddOperation stores 0 when there is none.
                    case P_PRIO:
                        if ((int)prio[x.job_id] > (int)prio[y.job_id]) return -1;
                        if ((int)prio[x.job_id] < (int)prio[y.job_id]) return 1;
                        break;
                    // Shorter operation first.
                    case P_TIME:
                        if (x.time > y.time) return 1;
                        if (x.time < y.time) return -1;
                        break;
                    // Jobs with tolerance -1 go after jobs that have a tolerance.
                    case P_TOL:
                        if ((long)tol[x.job_id] == (-1) && (long)tol[y.job_id] != (-1)) return 1;
                        if ((long)tol[x.job_id] != (-1) && (long)tol[y.job_id] == (-1)) return -1;
                        break;
                    // Earlier deadline first; jobless items carry Int64.MaxValue and so sort last.
                    case P_DEADLINE:
                        if ((long)deadline[x.job_id] > (long)deadline[y.job_id]) return 1;
                        if ((long)deadline[x.job_id] < (long)deadline[y.job_id]) return -1;
                        break;
                    // Operations with fewer allowed machines first.
                    case P_LESSMACH:
                        if (machines[x.oper_id].Length < machines[y.oper_id].Length) return -1;
                        if (machines[x.oper_id].Length > machines[y.oper_id].Length) return 1;
                        break;
                    // An operation without a successor goes before one with a successor.
                    case P_NOCHILDS:
                        if (next[x.oper_id] == -1 && next[y.oper_id] != -1) return -1;
                        if (next[x.oper_id] != -1 && next[y.oper_id] == -1) return 1;
                        break;
                    // Setting i to program.Length ends the loop, so the remaining criteria are
                    // ignored.
                    case P_NOP:
                        // Rownież min i max
                        i = program.Length;
                        break;
                }
            }
            // The last tie break is the job number. Items of the same job return 1 in either
            // order, so cmp never reports equality and their relative order is not fixed.
            if (x.job_id > y.job_id) return 1;
            else if (x.job_id < y.job_id) return -1;
            else return 1;
        }

        // Kupka...
        private void heapify(int i)
        {
            // Sift-down over slots 1..heap_count. If a child compares lower than slot i (the lower
            // of the two when both do), it swaps with i and the walk continues in that child's
            // slot.
            int l = left(i);
            int r = right(i);
            int s;
            if (l <= heap_count && cmp(heap[l], heap[i]) < 0) s = l; else s = i;
            if (r <= heap_count && cmp(heap[r], heap[s]) < 0) s = r;
            if (!(s==i))
            {
                Operation tmp = heap[i];
                heap[i] = heap[s];
                heap[s] = tmp;
                heapify(s);
            }
        }

        /// <summary>
        /// Zdejmuje katolickie grzechy z głowy.
        /// </summary>
        /// <returns>Grzech ze szczytu kupki</returns>
        private Operation GetNextJob()
        {
            // Takes the root, moves the last item into slot 1 and sifts it down; the caller must
            // check heap_count > 0 first, as DoSerialization does.
            Operation res = heap[1];
            heap[1] = heap[heap_count];
            heap_count--;
            heapify(1);
            return res;
        }

        /// <summary>
        /// Wkłada kolejny grzech do kupki
        /// </summary>
        /// <param name="p">Grzech, który ma być włożony do wrzoru</param>
        private void PushJob( Operation p )
        {
            // Za małe - powiększ
            int i;
            // Doubles capacity when slot heap_count+1 would not fit. PreSerialize starts with heap_size 3,
            // so capacity grows 3, 6, 12, and so on. Only slots 1..heap_count are copied because slot 0 is
            // unused.
            if (!(heap_count + 1 < heap_size))
            {
                Operation[] tmp = new Operation[heap_size * 2];
                for (i = 1; i <= heap_count; i++)
                    tmp[i] = heap[i];
                heap_size *= 2;
                heap = tmp;
            }
            heap_count++;

            i = heap_count;
            // Sift-up: each parent that compares greater than p moves down one level, until p's
            // slot is found.
            while ( i > 1 && cmp(heap[parent(i)], p) > 0 )
            {
                heap[i] = heap[parent(i)];
                i = parent(i);
            }
            heap[i] = p;
        }

        /// <summary>
        /// Overlap test over the operation's own duration.
        /// </summary>
        private int FindOverlappingPause( int machinenr, Operation o )
        {
            return FindOverlappingPause(machinenr, o, o.time);
        }

        /// <summary>
        /// Sprawdza czy istnieje wolne okno, które koliduje z przetwarzaniem tej operacji przez okres jej trwania
        /// </summary>
        /// <param name="machinenr"></param>
        /// <param name="o"></param>
        /// <returns></returns>
        private int FindOverlappingPause(int machinenr, Operation o, long otime)
        {
            // Scans the block list (free windows, pinned old items and placed backward items) for
            // a block on machinenr that overlaps [o.start, o.start + otime), and returns its index
            // in pause or -1. A block's machine and start come from its first result segment, its
            // length from the queued item. The four tests catch a block holding the start, holding
            // the end, starting inside or ending inside: block 10-15 against an operation at 12
            // with otime 1 matches the first.
            for (int i = 0; i < pause.Count; i++)
                if (machine[((Operation)pause[i]).oper_id][0] == machinenr)
                {
                    long pstart = start[((Operation)pause[i]).oper_id][0];
                    long ptime = ((Operation)pause[i]).time;
                    if (pstart <= o.start && pstart + ptime > o.start) return i;
                    if (pstart < o.start + otime && pstart + ptime > o.start + otime) return i;
                    if (o.start <= pstart && o.start + otime > pstart) return i;
                    if (o.start < pstart + ptime && o.start + otime >= pstart + ptime) return i;
                }
            return -1;
            
        }

        /// <summary>
        /// jeżeli jest powtarzający się operator to rozszerza tablicę operatorów o dodatkowe wpisy
        /// @param l referencja do tablicy operatorów
        /// @param expandto jeżeli większe od 0 to rozszerza do tego terminu
        /// </summary>
        private List<Operator> GetAndExpandOperators(int machine, long cutfrom, long expandto)
        {
            // Reads the run's working list for the machine. PreSerialize creates an entry for
            // every machine from 0 to machine_cnt-1, so an in-range machine always has a list.
            List<Operator> l;
            l = operators_tmp[machine];
            return GetAndExpandOperators(l, cutfrom, expandto);
        }

        private List<Operator> GetAndExpandResources(int machine, long cutfrom, long expandto)
        {
            List<Operator> l;
            l = resources_tmp[machine];
            return GetAndExpandResources(l, cutfrom, expandto);
        }

        /// <summary>
        /// Unrolls recurring windows in place. A window with a positive recurrence emits one-off
        /// copies at start, start+recurrence and so on while they are below expandto, then moves
        /// its own start to the first occurrence not emitted. A later call with a larger expandto
        /// therefore continues where this one stopped, without duplicates. Start 0, recurrence 10
        /// and expandto 25 emit 0, 10 and 20 and leave the window at 30. expandto 0 changes
        /// nothing; the same list object is returned.
        /// </summary>
        private List<Operator> GetAndExpandOperators(List<Operator> l, long cutfrom, long expandto)
        {
            if (expandto > 0 && l.Count > 0)
            {

                List<Operator> nl = new List<Operator>();

                foreach (Operator o in l)
                {
                    if (o.recurrence.Ticks > 0)
                    {
                        long start = o.start;
                        while (start < expandto)
                        {
                            Operator ex = new Operator();
                            ex.exclusive = o.exclusive;
                            ex.machine_id = o.machine_id;
                            ex.oper_id = o.oper_id;
                            ex.recurrence = new TimeSpan(0);
                            ex.start = start;
                            ex.time = o.time;
                            ex.recurring = true;
                            start += o.recurrence.Ticks;
                            nl.Add(ex);
                        }
                        o.start = start;
                    }
                }
                if (nl.Count != 0)
                {
                    l.AddRange(nl);
                    l.Sort();
                }
            }
            return l;
        }

        /// <summary>
        /// patrz GetAndExpandOperators
        /// </summary>
       private List<Operator> GetAndExpandResources(List<Operator> l, long cutfrom, long expandto)
        {
            // Same unrolling as GetAndExpandOperators, applied to resource windows.
            if (expandto > 0 && l.Count > 0)
            {

                List<Operator> nl = new List<Operator>();

                foreach (Operator o in l)
                {
                    if (o.recurrence.Ticks > 0)
                    {
                        long start = o.start;
                        while (start < expandto)
                        {
                            Operator ex = new Operator();
                            ex.exclusive = o.exclusive;
                            ex.machine_id = o.machine_id;
                            ex.oper_id = o.oper_id;
                            ex.recurrence = new TimeSpan(0);
                            ex.start = start;
                            ex.time = o.time;
                            ex.recurring = true;
                            start += o.recurrence.Ticks;
                            nl.Add(ex);
                        }
                        o.start = start;
                    }
                }
                if (nl.Count != 0)
                {
                    l.AddRange(nl);
                    l.Sort();
                }
            }
            return l;
        }

        /// <summary>
        /// Szuka najwcześniejszego momentu kiedy wszystkie maszyny na które można przydzielić 
        /// operację mogą jednocześnie ją wykonać jeżeli zaczniemy od <c> o.start </c>.
        /// Wszystkie overlapping jobs i braki dostępności traktujemy jako blokadę, przesuwając
        /// minimalny czas o jeden
        /// </summary>
        /// <param name="o"> Operacja do rozpatrzenia </param>
        /// <returns>Znaleziona minimalna wartość czasu</returns>
        private long FindStartForJob(Operation o)
        {
            // Finds the next time after o.start at which something blocking o may change, so the
            // item can be requeued there. For each allowed machine the candidates are the end of a
            // block overlapping o (or the machine's last end when none overlaps) and the first
            // operator and resource window starting after o.start. The smallest candidate later
            // than o.start wins.
            long best = long.MaxValue;
            for (int i = 0; i < machines[o.oper_id].Length; i++)
            {
                long thismin = long.MaxValue;
                if (lastop[machines[o.oper_id][i]] < best)
                {
                    thismin = lastop[machines[o.oper_id][i]];
                    if (thismin < o.start) thismin = o.start;
                    int p = FindOverlappingPause(machines[o.oper_id][i], o);
                    if (p == -1)
                        thismin = lastop[machines[o.oper_id][i]];
                    else
                        thismin = ((Operation)pause[p]).start + ((Operation)pause[p]).time;

                    // A candidate at or before o.start is ignored, so the retry always moves
                    // forward: o.start 100 and a machine last end of 150 with no overlapping block
                    // give 150.
                    if (best > thismin && thismin > o.start) best = thismin;
                }
                List<Operator> ops;
                if (state[o.oper_id] == S_NORMAL)
                    ops = GetAndExpandOperators(machines[o.oper_id][i], o.start, 0);
                else
                    ops = GetAndExpandOperators(machines[o.oper_id][i], 0, 0);
                if (ops == null || ops.Count == 0)
                    continue ;
                // Finds the first operator window starting strictly after o.start: with windows at
                // 90 and 120 and o.start 100 it picks 120, which beats 150.
                int j = 0;
                while (j < ops.Count && !(ops[j].start > o.start)) j++;
                if (j < ops.Count && ops[j].start < best)
                    best = ops[j].start;
                List<Operator> res;
                if (state[o.oper_id] == S_NORMAL)
                    res = GetAndExpandResources(machines[o.oper_id][i], o.start, 0);
                else
                    res = GetAndExpandResources(machines[o.oper_id][i], 0, 0);
                if (!(res == null || res.Count == 0))
                {
                    j = 0;
                    while (j < res.Count && !(res[j].start > o.start)) j++;
                    if (j < res.Count && res[j].start < best)
                        best = res[j].start;
                    continue ;
                }
            }
            if (best < o.start) best = o.start;
            // If no machine produced a candidate, best is still long.MaxValue and the item cannot
            // be requeued, so NoStartException stops the whole Serialize call.
            if (best == long.MaxValue) throw new NoStartException(job[o.oper_id], oper[o.oper_id]);
            return best;
        }
        
        /// <summary>
        /// Podobnie jak w FindStartForJob ale w stronę przeciwną. Szczerze mówiąc to zastanawiam się
        /// nad zastosowaniem takiego pomysłu skoro rozwiązanie takie będzie suboptymalne, ale cóż...
        /// </summary>
        /// <param name="o"> Operacja zaczynająca sięzbyt póżno </param>
        /// <returns> Suboptymalne (ale poprawne) rozwiązanie </returns>
        private long FindStartForJobRev(Operation o)
        {
            // Finds the retry point for a backward item, moving earlier. One set of candidates is
            // the latest start before o.start at which o would end exactly where a block (a placed
            // backward item or a free window) begins, using each block's first result segment.
            long best = Int64.MinValue;
            for (int i = 0; i < operations_cnt; i++)
            {
                long thismax = Int64.MinValue;
                if (state[i] == S_REVERSE)
                {
                    if (start[i][0] - o.time > best && start[i][0] - o.time < o.start)
                        thismax = start[i][0] - o.time;
                }
                if (state[i] == S_PAUSE)
                {
                    if (start[i][0] - o.time > best && start[i][0] - o.time < o.start)
                        thismax = start[i][0] - o.time;
                }
                if (thismax > best) best = thismax;
            }
            
            long thismax1 = Int64.MinValue;

            // On a machine whose operators or resources do not cover o's interval, the last window
            // starting before o.start gives a start at which o ends together with that window. A
            // machine with no such operator window is skipped before its resources are checked.
            for (int i = 0; i < machines[o.oper_id].Length; i++)
            {
                if (FindOperators(machines[o.oper_id][i], o.start, o.time) == null)
                {
                    List<Operator> ops = GetAndExpandOperators(machines[o.oper_id][i], 0, o.start + o.time);
                    int j = ops.Count-1;
                    while (j >= 0 && !(ops[j].start < o.start)) j--;
                    if (j == -1) continue;
                    long thismax2 = ops[j].start + ops[j].time - o.time;
                    if (thismax2 > thismax1)
                        thismax1 = thismax2;
                }
                
                if (FindResources(machines[o.oper_id][i], o.start, o.time) == null)
                {
                    List<Operator> ops = GetAndExpandResources(machines[o.oper_id][i], 0, o.start + o.time);
                    int j = ops.Count-1;
                    while (j >= 0 && !(ops[j].start < o.start)) j--;
                    if (j == -1) continue;
                    long thismax2 = ops[j].start + ops[j].time - o.time;
                    if (thismax2 > thismax1)
                        thismax1 = thismax2;
                }
            }
            
            // With o.start 200 and time 30, a free window from 180 gives 150 and an operator
            // window 100-170 gives 140, so the result is 150. A result before the job start, or no
            // candidate at all, throws NoRightStartException.
            long result = Math.Max(best, thismax1);
            
            if (result == Int64.MinValue) throw new NoRightStartException(job[o.oper_id], oper[o.oper_id]);
            if (result < (long)jobstart[o.job_id]) throw new NoRightStartException(job[o.oper_id], oper[o.oper_id]); 
            System.Diagnostics.Trace.WriteLine("New start for " + o.oper_id + ":" + o.job_id + " = max(" + (best>0 ? (new DateTime(best).ToString()) : "-") + "," + (thismax1>0 ? (new DateTime(thismax1).ToString()) : "-") + ")");
            return result;
   
        }

        /// <summary>
        /// Szereguje operację na wybranej maszynie, wciskając ją w tablicę wynikową
        /// </summary>
        /// <param name="o"> Operacja do starej, poczciwej tablicy</param>
        /// <param name="machine"> Maszyna na której pracować miała </param>
        /// <returns></returns>
        private int SerializeJob(Operation o, int machine)
        {
          
            // Placing o must leave room for a successor already placed in a state other than
            // S_NORMAL. If the successor's last segment starts before o's end plus the successor's
            // offset, the run is rejected and badoper names the successor: o ending at 50, offset
            // 5 and a successor at 52 give 52 < 55, a rejection.
            if (next[o.oper_id] != -1 && (state[next[o.oper_id]] != S_NORMAL) && start[next[o.oper_id]].Count>0 && start[next[o.oper_id]][start[next[o.oper_id]].Count-1] < o.start + o.time + offset[next[o.oper_id]])
            {
                badoper = next[o.oper_id];
                return 1;
            }

            // A start earlier than the bound set by the finished predecessors rejects the run,
            // with o itself as badoper.
            if (minstart[o.oper_id] > o.start)
            {
                badoper = o.oper_id;
                return 1;
            }

            // od sumy czasów operacji na wszystkich wymaganych maszynach
            // odejmowane są czasy wykonania tej operacji na tych maszynach 
            // wykorzystanych do przetworzenia tej operacji

            for (int i = 0; i < machines[o.oper_id].Length; i++ )
            {
                // PreSerialize charged o's time to every machine o may use, so placing o takes
                // that charge off all of them, not only off the chosen machine.
                zajetosc[machines[o.oper_id][i]] -= o.time;
            }
            
            // A pinned old item keeps the recorded start of this segment whatever start it was
            // queued with.
            if (state[o.oper_id] == S_OLD && update != 0)
            {
                o.start = oldstart[o.oper_id][o.seg_id];
            }
            
            // Each placement appends one segment, so a split operation gets one entry per fragment
            // in start, machine and stime.
            start[o.oper_id].Add( o.start );
            this.machine[o.oper_id].Add(machine);
            stime[o.oper_id].Add(o.time);

            // A backward item becomes a block, so later items avoid its interval through
            // FindOverlappingPause.
            if (state[o.oper_id] == S_REVERSE)
            {
                pause.Add(o);
            }

            // Only items placed forward move the machine's last end; pinned old items, free
            // windows and backward items do not.
            if ( (state[o.oper_id] == S_NORMAL) || (state[o.oper_id] == S_OLD && update == 0) )
            {
                lastop[machine] = o.start + o.time;
            }

            // Only a whole operation, or the last fragment of a split one (orgtime 0), releases
            // its successor. The successor's predecessor count drops and its earliest start rises
            // to this end plus its offset: end 50 and offset 5 give a minstart of at least 55.
            if ( next[o.oper_id] != -1)
                if (o.orgtime == 0)
                {
                childs[next[o.oper_id]]--;
                long x = o.start + o.time + offset[next[o.oper_id]];
                if (x > minstart[next[o.oper_id]])
                    minstart[next[o.oper_id]] = x;
                }

            Operator[] ops;
            // Free windows use no operator or resource time.
            if (state[o.oper_id] != S_PAUSE)
            {
                // Consumes the operator windows that carry o. For a forward item, a window ending
                // before o ends is removed, and one reaching past o's end is cut to start there:
                // window 0-100 and o at 20-50 leave 50-100.
                ops = FindOperators(machine, o.start, o.time);
                if (ops != null)
                {
                    List<Operator> opl = GetAndExpandOperators(machine, state[o.oper_id] == S_NORMAL ? o.start : 0, 0);

                    foreach (Operator x in ops)
                    {
                        long from = Math.Max(x.start, o.start);
                        long to = Math.Min(x.start + x.time, o.start + o.time);
                        System.Diagnostics.Debug.WriteLine(job[o.oper_id] + ":" + oper[o.oper_id] + " -> " + x.oper_id);
                        if (state[o.oper_id] == S_NORMAL || (state[o.oper_id] == S_OLD && update == 0))
                        {
                            if (x.start + x.time < o.start + o.time)
                            {
                                opl.Remove(x);
                                
                            }
                            else
                            {
                                x.time = x.start + x.time - o.start - o.time;
                                x.start = o.start + o.time;
                            }
                        }

                        // An exclusive operator cannot serve anywhere else at the same time, so
                        // windows of the same operator id that touch [from, to] are removed,
                        // shortened or split around it. Another window 0-100 against from 20 and
                        // to 50 becomes 50-100, plus a new window 0-20.
                        if (x.exclusive)
                        {
                            Operator[] others = FindExclOperators(x.oper_id, from, to - from);
                            foreach (Operator other in others)
                            {
                                if (x == other)
                                {
                                    continue;
                                }
                                bool start_between = other.start >= from && other.start <= to;
                                bool end_between = other.start + other.time >= from && other.start + other.time <= to;
                                if (start_between && end_between)
                                {
                                    GetAndExpandOperators(other.machine_id,0,0).Remove(other);
                                }
                                else if (start_between && !end_between)
                                {
                                    other.time = other.start + other.time - to;
                                    other.start = to;
                                }
                                else if (!start_between && end_between)
                                {
                                    other.time = from - other.start;
                                }
                                else
                                {
                                    Operator split = new Operator();
                                    split.start = other.start;
                                    split.recurrence = other.recurrence;
                                    split.recurring = other.recurring;
                                    split.exclusive = other.exclusive;
                                    split.time = from - other.start;
                                    split.oper_id = other.oper_id;
                                    split.machine_id = other.machine_id;
                                    GetAndExpandOperators(other.machine_id,0,0).Add(split);
                                    other.time = other.time + other.start - to;
                                    other.start = to;
                                }
                            }
                        }
                    }
                    // Windows that ended before o started are dropped, and the list is re-sorted
                    // because trimming changed the starts.
                    if (state[o.oper_id] == S_NORMAL || (state[o.oper_id] == S_OLD && update == 0))
                    {
                        while (opl.Count > 0 && opl[0].start + opl[0].time < o.start) opl.RemoveAt(0);
                    }
                    opl.Sort();
                    
                    
                }


                // Same consumption for resource windows, except that the cut around [from, to] is
                // applied whatever the window's exclusive flag; AddResource marks every resource
                // exclusive.
                ops = FindResources(machine, o.start, o.time);
                if (ops != null)
                {
                    List<Operator> opl = GetAndExpandResources(machine, state[o.oper_id] == S_NORMAL ? o.start : 0, 0);

                    foreach (Operator x in ops)
                    {
                        long from = Math.Max(x.start, o.start);
                        long to = Math.Min(x.start + x.time, o.start + o.time);
                        System.Diagnostics.Debug.WriteLine(job[o.oper_id] + ":" + oper[o.oper_id] + " -> " + x.oper_id);
                        if (state[o.oper_id] == S_NORMAL || (state[o.oper_id] == S_OLD && update == 0))
                        {
                            if (x.start + x.time < o.start + o.time)
                            {
                                opl.Remove(x);

                            }
                            else
                            {
                                x.time = x.start + x.time - o.start - o.time;
                                x.start = o.start + o.time;
                            }
                        }

                       
                            Operator[] others = FindExclResources(x.oper_id, from, to - from);
                            foreach (Operator other in others)
                            {
                                if (x == other)
                                {
                                    continue;
                                }
                                bool start_between = other.start >= from && other.start <= to;
                                bool end_between = other.start + other.time >= from && other.start + other.time <= to;
                                if (start_between && end_between)
                                {
                                    GetAndExpandResources(other.machine_id,0,0).Remove(other);
                                }
                                else if (start_between && !end_between)
                                {
                                    other.time = other.start + other.time - to;
                                    other.start = to;
                                }
                                else if (!start_between && end_between)
                                {
                                    other.time = from - other.start;
                                }
                                else
                                {
                                    Operator split = new Operator();
                                    split.start = other.start;
                                    split.recurrence = other.recurrence;
                                    split.recurring = other.recurring;
                                    split.time = from - other.start;
                                    split.oper_id = other.oper_id;
                                    split.machine_id = other.machine_id;
                                    GetAndExpandResources(other.machine_id,0,0).Add(split);
                                    other.time = other.time + other.start - to;
                                    other.start = to;
                                }
                            }
                        
                    }
                    if (state[o.oper_id] == S_NORMAL || (state[o.oper_id] == S_OLD && update == 0))
                    {
                        while (opl.Count > 0 && opl[0].start + opl[0].time < o.start) opl.RemoveAt(0);
                    }
                    opl.Sort();
                }
            }
            // A first piece cut by SelectBestMachine queues the rest as a new fragment starting at
            // this piece's end: start 100 with a piece of 20 out of 60 queues start 120, time 40
            // and seg_id + 1.
            if (o.orgtime != 0)
            {
                Operation n = new Operation();
                n.job_id = o.job_id;
                n.oper_id = o.oper_id;
                n.start = o.start + o.time;
                n.time = o.orgtime - o.time;
                n.seg_id = o.seg_id + 1;
                o.nextfragment = n;
                PushJob(n);
            }
            return 0;
        }

        /// <summary>
        /// Drops blocks that end at or before start so FindOverlappingPause no longer sees them;
        /// DoSerialization calls it with the start of each new item it pops.
        /// </summary>
        void PauseCleanup(long start)
        {
            int i = 0;
            while (i < pause.Count)
            {
                if (((Operation)pause[i]).start + ((Operation)pause[i]).time <= start)
                {
                    pause.RemoveAt(i);
                    continue;
                }
                i++;
            }
        }

        /// <summary>
        /// Zwraca operacje z maszyny na zasadzie FIFO - nie może wyjść po terminie. 
        /// Jeżeli nie mieści się w czasie jako nie zwraca. funkcja używana przy wstępnej 
        /// kontroli w SelectBestMachine
        /// @see FindOperators()
        /// </summary>
        private Operator[] FindOperators(int machinenr, long start, long time)
        {
            // Chains windows in list order from start. A window covering the current point moves
            // that point to the window's end, until start + time is reached. Returns the chain, or
            // null when a gap leaves part of the interval uncovered: windows 0-30 and 30-60 cover
            // 10-50 with both, while 0-30 and 40-60 leave 30-40 open and give null. Recurring
            // windows are first unrolled up to the interval end.
            List<Operator> ops = new List<Operator>();
            
            List<Operator> lops = GetAndExpandOperators(machinenr, 0, start + time);
            if (lops == null) return null;
            
            long curstart = start;
            foreach (Operator o in lops)
            {
                if (o.start <= curstart && o.start + o.time >= curstart)
                {
                    ops.Add(o);
                    curstart = o.start + o.time;
                    if (curstart >= start + time)
                        break;
                }
            }
            if (curstart < start + time) return null;
            Operator[] res = new Operator[ops.Count];
            ops.CopyTo(res);
            
            return res;
        }

        /// <summary>
        /// Resource counterpart of FindOperators: the chain of resource windows covering the
        /// interval, or null.
        /// </summary>
        private Operator[] FindResources(int machinenr, long start, long time)
        {
            List<Operator> ops = new List<Operator>();
            
            List<Operator> lops = GetAndExpandResources(machinenr, 0, start + time);
            if (lops == null) return null;
            
            long curstart = start;
            foreach (Operator o in lops)
            {
                if (o.start <= curstart && o.start + o.time >= curstart)
                {
                    ops.Add(o);
                    curstart = o.start + o.time;
                    if (curstart >= start + time)
                        break;
                }
            }
            if (curstart < start + time) return null;
            Operator[] res = new Operator[ops.Count];
            ops.CopyTo(res);
            
            return res;
        }

        /// <summary>
        /// Zwraca listę operatorów wymaganych do przeprowadzenia operacji <c> opernr </c>
        /// w czasie <c> start </c> trwającego <c> time </c>
        /// Zgodnie z ustawieniami oraz wymaganiami maszyn, pogrupowana operacja wymaga więcej niż jednego operatora
        /// </summary>
        private Operator[] FindExclOperators(int opernr, long start, long time)
        {
            // Collects, on every machine, the windows of operator opernr that cover the point
            // start. The scan of a machine stops at the first such window that also reaches start
            // + time.
            List<Operator> ops = new List<Operator>();
            foreach (int m in operators_tmp.Keys)
            {
                List<Operator> lops = GetAndExpandOperators(m, 0, start + time);
                if (lops == null)
                    continue;
                foreach (Operator o in lops)
                {
                    if (o.start <= start && o.start + o.time > start && o.oper_id == opernr)
                    {
                        ops.Add(o);
                        if (o.start + o.time >= start + time)
                            break;
                    }
                }
            }

            Operator[] res = new Operator[ops.Count];
            ops.CopyTo(res);
            return res;
        }

        /// <summary>
        /// Odpowiednik FindExclOperators dla zasobów
        /// </summary>
        private Operator[] FindExclResources( int opernr, long start, long time)
        {
            // Resource counterpart of FindExclOperators, scanning every machine's resource
            // windows.
            List<Operator> ops = new List<Operator>();
            foreach (int m in resources_tmp.Keys)
            {
                List<Operator> lops = GetAndExpandResources(m, 0, start + time);
                if (lops == null)
                    continue;
                foreach (Operator o in lops)
                {
                    if (o.start <= start && o.start + o.time > start && o.oper_id == opernr)
                    {
                        ops.Add(o);
                        if (o.start + o.time >= start + time)
                            break;
                    }
                }
            }

            Operator[] res = new Operator[ops.Count];
            ops.CopyTo(res);
            return res;
        }


        
        /// <summary>
        /// Obliczając zajętość maszyn wybiera najlepszą maszynę do przetworzenia danej operacji...
        /// Ale najpierw na algorytmie CSF sprawdza, czy operacja może być w ogóle 
        /// przeprocesowana bez kolizji - jakkolwiek by nie szacować czasu jej zakończenia
        /// Jeśli nie, zwraca -1 w nadziei, że algorytm "przesunie termin przyjścia tej operacji"
        /// Jeśli tak, to wykonuje się popisowy, debilny hack polegający na podzielenu operacji na dwie
        /// jeśli jej przetwarzanie w jakikolwiek sposób powoduje kolizje ze wchodzącymi na maszynę operacjami
        /// </summary>
        /// <param name="o">Operacja do opracowania</param>
        /// <returns>Id maszyny do przetworzenia operacji</returns>
        private int SelectBestMachine(Operation o)
        {
            // A pinned old item gets its recorded machine and a free window its only machine, both
            // without checks; other items choose among their allowed machines.
            int cmpmach;
 
            // ustalenie od którego miejsca w tablicy wydłużenia sczytywać maszyny
            if (state[o.oper_id] == S_OLD && update != 0)
                cmpmach = oldmachine[o.oper_id][o.seg_id];
            else
                if (state[o.oper_id] == S_PAUSE)
                    cmpmach = machines[o.oper_id][0];
                
                // wybór maszyny do przeszeregowania polegający na rozwiązaniu zadania plecakowego przez algorytm CSF extension
                else
                {
                    #region badajac czy manple moga chodzic
                    int[] workmachines = new int[machine_cnt]; // Na tych może chodzić, lepiej żeby tamta 
                    bool[] splitmachines = new bool[machine_cnt];
                    int j = 0;           //zm. pomocnicza do iterowania w woork..
                    int workmachcnt = 0; //liczba maszyn na kt. operacja  MOZE  wykonywać tylko podział
                    int i = 0;
                    //poszukiwanie maszyn wymaganych przez daną operację, 
                    // maszyny o mniejszej zajętości i niedostępnych są pomijane
                    while (i < machines[o.oper_id].Length)
                    {
                        // A machine is a candidate only if its last forward item ends by o.start.
                        // With no overlapping block, it also needs operator and resource windows
                        // for the whole duration. With a block, and if the job may be split, it is
                        // a split candidate when a 1-tick slice at o.start is free of blocks and
                        // covered.
                        if (lastop[machines[o.oper_id][i]] <= o.start)
                        {
                            if (FindOverlappingPause(machines[o.oper_id][i], o) == -1)
                            {
                                bool ok = true;
                                ok = ok & (FindOperators(machines[o.oper_id][i], o.start, o.time) != null);
                                ok = ok & (FindResources(machines[o.oper_id][i], o.start, o.time) != null);
                                if (ok)
                                {
                                    workmachines[j] = machines[o.oper_id][i];
                                    j++;
                                }
                            }
                            else
                                if (split[o.job_id])
                                {
                                    bool ok = (FindOverlappingPause(machines[o.oper_id][i], o, 1) == -1);
                                    ok = ok & (FindOperators(machines[o.oper_id][i], o.start, 1) != null);
                                    ok = ok & (FindResources(machines[o.oper_id][i], o.start, 1) != null);
                                    if (ok)
                                    {
                                        workmachines[j] = machines[o.oper_id][i];
                                        splitmachines[j] = true;
                                        j++;
                                        workmachcnt++;
                                    }
                                }
                        }
                        i++;
                    }
                    //jeżeli nie ma wolnych maszyn na które operacja może przeskoczyć
                    if (j == 0) return -1;
                    else
                    {
                        // wybór optymalnej z punktu widzenia CSF maszyny
                        // choc można dokonac wyboru czysto zachłannie

                        long minzaj = zajetosc[workmachines[0]];

                        // With no candidate, -1 goes back to DoSerialization, which requeues the
                        // item. Otherwise the candidate with the least remaining load wins. When
                        // whole-fit and split candidates are mixed, split candidates after the
                        // first are passed over; the first candidate is the starting choice either
                        // way.
                        int mp = 0;
                        int m = workmachines[0];
                        //ustawienie pierwszej dostępnej maszyny jako wstępnego kandydata

                        #region pierwsze wprowadzenie optymalnej maszyny
                        for (i = 1; i < j; i++)
                        {

                            if ((workmachcnt == j || workmachcnt == 0) || (!splitmachines[i]))
                                if (zajetosc[workmachines[i]] < minzaj)
                                {
                                    m = workmachines[i];
                                    mp = i;
                                    minzaj = zajetosc[workmachines[i]];
                                }
                        }
                        #endregion pierwsze wprowadzenie optymalnej maszyny
                        if (splitmachines[mp])
                        {
                            // For a split choice, the piece ends at the earliest of: o's own end,
                            // the start of a block on m after o.start, the latest end of an
                            // operator window starting by o.start, and the same for resources.
                            // With o at 100-150, a block from 130 and an operator window 80-140,
                            // the piece is 100-130: time 30, orgtime 50, and 20 left for the
                            // fragment SerializeJob queues.
                            long scut = o.start + o.time;
                            for (int ai= 0; ai < pause.Count; ai++)
                                if (machine[((Operation)pause[ai]).oper_id][0] == m)
                                {
                                    long ops = start[((Operation)pause[ai]).oper_id][0];
                                    if (ops > o.start && ops < scut)
                                        scut = ops;
                                    // zamiast jakiejś dziwacznej magii matematycznej...

                                }
                            List<Operator> ops2 = GetAndExpandOperators(m, 0, scut);
                            if (ops2 == null)
                            {
                                return -1;
                            }
                            long resto = -1;
                            foreach (Operator zb in ops2)
                            {
                                if (zb.start <= o.start && zb.start + zb.time > resto)
                                {
                                    resto = zb.start + zb.time;
                                }

                            }
                            if (scut > resto) scut = resto;
                            List<Operator> ress2 = GetAndExpandResources(m, 0, scut);
                            if (ress2 == null)
                            {
                                return -1;
                            }
                            long resto2 = -1;
                            foreach (Operator zb2 in ress2)
                            {

                                if (zb2.start <= o.start && zb2.start + zb2.time > resto2)
                                {
                                    resto2 = zb2.start + zb2.time;
                                }

                            }
                            if (scut > resto2) scut = resto2;
                            // A zero-length piece cannot be placed, so the item is requeued as if
                            // no machine fit.
                            if (scut - o.start == 0)
                            {
                                return -1;
                            }
                            o.orgtime = o.time;
                            o.time = scut - o.start;

                        }
                        // nazwa jest historyczna - tu się robi podział obsługi na kilka maszyn
                        return m;
                    }

                    #endregion badajac czy manple moga chodzic
                }
            return cmpmach;
        }

        /// <summary>
        /// Jeżeli jakaś operacja ma rozpocząć i zakończyć się na jakimś wolnym oknie, to sprawdza
        /// czy istnieje operacja poprzedzająca w kolejności i ona posiada podstawowych operacji 
        /// wykonanie, jeżeli tak to próbuje ja dodać po wprowadzeniu jej do kupki
        /// </summary>
        /// <param name="o">Szukaj operacji dla od tej operacji</param>
        private void FindSerializableJobs(Operation o)
        {
            // A fragment that is not the last releases nothing, because the rest of the operation
            // is already queued.
            if (o.orgtime != 0) return;
            // A forward item's successor is queued once its last predecessor is placed, at its
            // minstart and with its full time. A successor that is a pinned old item (update
            // nonzero) is skipped here.
            if (next[o.oper_id] != -1 && childs[next[o.oper_id]] == 0 && state[o.oper_id] != S_REVERSE && (state[next[o.oper_id]] != S_OLD || update == 0) )
            {
                Operation n = new Operation();
                n.oper_id = next[o.oper_id];
                n.job_id = o.job_id;
                n.start = minstart[next[o.oper_id]];
                n.time = time[next[o.oper_id]];
                n.seg_id = 0;
                PushJob(n);
            }
            // A backward item queues every predecessor to end just before it, at o.start minus the
            // predecessor's time and offset: o.start 500, time 40 and offset 10 give 450.
            if (state[o.oper_id] == S_REVERSE)
            {
                for (int i = 0; i < operations_cnt; i++)
                    if (next[i] == o.oper_id)
                    {
                        Operation n = new Operation();
                        n.oper_id = i;
                        n.job_id = o.job_id;
                        n.time = time[i];
                        n.start = o.start - n.time;
                        n.start -= offset[i];
                        n.seg_id = 0;
                        PushJob(n);
                    }
            }
        }

        /// <summary>
        /// Slot index of the operation that stopped the last rejected run; Serialize reports its
        /// job and operation number.
        /// </summary>
        private int badoper = -1;
        /// <summary>
        /// Segment number of the item being placed when the last run was rejected.
        /// </summary>
        private int badseg = -1;
        /// <summary>
        /// One scheduling run. Operations are taken in heap order and either placed or requeued at
        /// a new start until the heap is empty. Returns 1 if a placement was rejected, with
        /// badoper naming the operation that could not stay in place (set by SerializeJob) and badseg the segment placed.
        /// </summary>
        private int DoSerialization()
        {
            // Items come off the heap that PreSerialize seeded and that placements and requeues
            // refill; the run ends when the heap is empty.
            badoper = 0;
            badseg = -1;
            while (heap_count > 0)
            {            
                Operation o = GetNextJob();
                // Only new items trigger the cleanup, which drops blocks ending before the new
                // start.
                if (state[o.oper_id] == S_NORMAL)
                    PauseCleanup(o.start);

                int machine = SelectBestMachine(o);
                // Free windows and pinned old items join the block list as soon as they are
                // dequeued, before the machine result is checked, so later items see them in
                // FindOverlappingPause.
                if (state[o.oper_id] == S_PAUSE || (state[o.oper_id] == S_OLD && update != 0))
                {
                    pause.Add(o);
                }
                if (machine == -1)
                {
                    // With update nonzero, an item in a state above S_NORMAL other than S_REVERSE
                    // that finds no machine ends Serialize with CollisionDetectedException instead
                    // of being moved.
                    if (state[o.oper_id] > 0 && update != 0 && state[o.oper_id] != S_REVERSE)
                        throw new CollisionDetectedException(job[o.oper_id], oper[o.oper_id]);
                    // Any other item without a machine is requeued at a later start, or an earlier
                    // one for backward items, and tried again.
                    if (state[o.oper_id] == S_REVERSE )
                        o.start = FindStartForJobRev(o);
                    else
                        o.start = FindStartForJob(o);
                    PushJob(o);
                    continue;
                }
                if (SerializeJob(o, machine) == 1)
                {
                    badseg = o.seg_id;
                    return 1;
                }

                FindSerializableJobs(o);
            }
            return 0;
        }
        #endregion funkcje szeregujace

        /// <summary>
        /// Rozwija zapamiętane wolne okna i dostępności operatorów
        /// </summary>
        private void Expand()
        {
            // Free windows are unrolled first, so the horizon ExpandOperators takes from the time
            // array already includes the pause operations just added.
            ExpandPauses();
            ExpandOperators();
        }

        /// <summary>
        /// Zamienia wystąpienia terminów operatorów na wpisy operatorów, z pominięciem już zajętych okresów
        /// </summary>
        private void ExpandOperators()
        {
            // The horizon runs from the earliest job start to the latest job start plus the sum of
            // every time slot; occurrences starting after it are not unrolled.
            if (operToExpand != null)
            {
                long first = long.MaxValue;
                long last = long.MinValue;
                foreach (int jobnr in jobstart.Keys)
                {
                    if (jobnr == -1) continue;
                    long js = (long)jobstart[jobnr];
                    if (js < first) first = js;
                    if (js > last) last = js;
                }
                foreach (long t in time)
                    last += t;

                foreach (AppInfo ai in operToExpand)
                {
                    foreach (Appointment a in ai.app)
                    {
                        int idx = 0;
                        // Appointments without a start are anchored at the earliest job start, and
                        // all-day ones last one day.
                        if (a.Start.Ticks == 0) a.RecurrenceInfo.Start = new DateTime(first);
                        if (a.RecurrenceInfo.AllDay) a.Duration = new TimeSpan(1, 0, 0, 0);
                        // Only recurring appointments are unrolled. Each occurrence is cut against
                        // the machine's existing operator windows and the rest is added as a
                        // one-off window: occurrence 8-16 against an existing window 6-10 becomes
                        // 10-16.
                        while (a.IsRecurring)
                        {
                            Appointment occ = a.GetOccurrence(idx);
                            if (occ.Start.Ticks > last)
                                break;
                            long from = occ.Start.Ticks;
                            long to = occ.Start.Ticks + occ.Duration.Ticks;
                            if (operators.ContainsKey(ai.machinenr))
                            {
                                foreach (Operator op in operators[ai.machinenr])
                                {
                                    if (op.start >= from && op.start <= to)
                                        to = op.start;
                                    if (op.start + op.time >= from && op.start + op.time <= to)
                                        from = op.start + op.time;
                                    if (to < from)
                                        break;
                                }
                            }
                            if (to > from)
                                AddOperator(ai.id, ai.machinenr, from, to - from, TimeSpan.Zero, ai.excl);
                            idx++;
                        }
                    }
                }
                // Set to null so that a later PrepareData call does not add the same windows
                // again.
                operToExpand = null;
            }
        }

        /// <summary>
        /// Zamienia wystąpienia terminów wolnych okien na operacje wolnych okien
        /// </summary>
        private void ExpandPauses()
        {
            // The horizon here is the earliest job start plus the sum of every time slot.
            if (pausesToExpand != null)
            {
                long first = long.MaxValue;
                foreach (int jobnr in jobstart.Keys)
                {
                    if (jobnr == -1) continue;
                    long js = (long)jobstart[jobnr];
                    if (js < first) first = js;
                }
                long last = first;
                foreach (long t in time)
                    last += t;

                // New pause ids start above the largest operation number, so their PTag(-1, id)
                // keys differ from every key in use and PrepareData can rebuild deoper.
                int id = 0;
                foreach (int op in oper)
                {
                    if (op > id) id = op;
                }
                id++;

                foreach (AppInfo ai in pausesToExpand)
                {
                    foreach (Appointment a in ai.app)
                    {
                        int idx = 0;
                        if (a.Start.Ticks == 0) a.RecurrenceInfo.Start = new DateTime(first);
                        // Each occurrence inside the horizon is checked against recorded free
                        // windows on the same machine. The trimmed bounds only decide whether the
                        // occurrence is added; the pause that is added spans the whole occurrence.
                        while (a.IsRecurring)
                        {
                            Appointment occ = a.GetOccurrence(idx);
                            if (occ.Start.Ticks > last)
                                break;
                            long from = occ.Start.Ticks;
                            long to = occ.Start.Ticks + occ.Duration.Ticks;
                            for (int s = 0; s < start.Length; s++)
                            {
                                if (state[s] != S_PAUSE) continue;
                                if (oldmachine[s][0] != ai.machinenr) continue;
                                if (oldstart[s][0] >= from && oldstart[s][0] <= to)
                                    to = oldstart[s][0];
                                if (oldstart[s][0] + oldstime[s][0] >= from && oldstart[s][0] + oldstime[s][0] <= to)
                                    from = oldstart[s][0] + oldstime[s][0];
                                if (to < from)
                                    break;
                            }
                            if (to > from)
                                AddMachinePause(id++, ai.machinenr, occ.Start.Ticks, occ.Start.Ticks + occ.Duration.Ticks);
                            idx++;
                        }
                    }
                }
                // Set to null so the appointments are unrolled only once.
                pausesToExpand = null;
            }
        }

        /// <summary>
        /// Pomocnicza metoda inicjalizujaca dane przed rozpoczeciem szeregowania
        /// </summary>
        private void PreSerialize(int prog)
        {

            // Resets all per-run state so that each run starts from the same inputs.
            zajetosc = new long[machine_cnt];
            minstart = new long[operations_cnt];
            childs = new int[operations_cnt];
            operators_tmp = new Dictionary<int, List<Operator>>();
            resources_tmp = new Dictionary<int, List<Operator>>();
            operators_vis = null;
            resources_vis = null;

            // Deep copies of the master windows. SerializeJob trims, removes and splits Operator
            // objects during a run, and the copies keep the masters intact for the next run.
            foreach (int m in operators.Keys)
            {
                List<Operator> op = operators[m];
                List<Operator> opt = new List<Operator>();
                foreach (Operator o in op)
                {
                    Operator to = new Operator();
                    to.exclusive = o.exclusive;
                    to.recurrence = o.recurrence;
                    to.machine_id = o.machine_id;
                    to.oper_id = o.oper_id;
                    to.start = o.start;
                    to.time = o.time;
                    to.recurring = o.recurring;
                    opt.Add(to);
                }

                operators_tmp[m] = opt;
            }

            foreach (int m in resources.Keys)
            {
                List<Operator> op = resources[m];
                List<Operator> opt = new List<Operator>();
                foreach (Operator o in op)
                {
                    Operator to = new Operator();
                    to.exclusive = o.exclusive;
                    to.recurrence = o.recurrence;
                    to.machine_id = o.machine_id;
                    to.oper_id = o.oper_id;
                    to.start = o.start;
                    to.time = o.time;
                    to.recurring = o.recurring;
                    opt.Add(to);
                }

                resources_tmp[m] = opt;
            }
            // A machine with no registered resources (and, below, no operators) gets one window
            // from 0 lasting TimeSpan.MaxValue ticks, with id -m, so it never runs short of them.
            for (int m = 0; m < machine_cnt; m++)
            {
                if (!resources_tmp.ContainsKey(m))
                {
                    Operator o = new Operator();
                    o.exclusive = false;
                    o.recurrence = TimeSpan.Zero;
                    o.machine_id = m;
                    o.oper_id = -m;
                    o.start = 0;
                    o.time = TimeSpan.MaxValue.Ticks;
                    o.recurring = false;
                    resources_tmp[m] = new List<Operator>(new Operator[] { o });
                }
            }

            for (int m = 0; m < machine_cnt; m++)
            {
                if (!operators_tmp.ContainsKey(m))
                {
                    Operator o = new Operator();
                    o.exclusive = false;
                    o.recurrence = TimeSpan.Zero;
                    o.machine_id = m;
                    o.oper_id = -m;
                    o.start = 0;
                    o.time = TimeSpan.MaxValue.Ticks;
                    o.recurring = false;
                    operators_tmp[m] = new List<Operator>(new Operator[] { o });
                }
            }


            pause = new System.Collections.ArrayList();
            lastop = new long[machine_cnt];
            for (int i = 0; i < machine_cnt; i++)
                lastop[i] = 0;
            
            // The row index is clamped to the table, and each P_RANDCMP entry is replaced by a
            // random criterion for this run.
            if (prog >= programs.GetLongLength(0)) prog = (int)programs.GetLongLength(0) - 1;
            if (prog < 0) prog = 0;
            program = new int[programs.GetLongLength(1)];
            for (int i = 0; i < programs.GetLongLength(1); i++)
            {
                program[i] = programs[prog,i];
                if (program[i] == P_RANDCMP) program[i] = rnd.Next(P_STATE, P_LESSMACH); 
            }
           
            // Remaining load starts as the full time of every operation, charged to each machine
            // it may use: a 30-tick operation allowed on machines 0 and 2 adds 30 to both.
            for (int i = 0; i < operations_cnt; i++)
            {
                for (int j = 0; j < machines[i].Length; j++)
                {
                    zajetosc[machines[i][j]] += time[i];
                }
            }

            // Counts predecessors per operation; an operation with no predecessor starts from its
            // job start plus offset.
            for (int i = 0; i < operations_cnt; i++)
            {
                if (job[i] == -1) continue;
                if (next[i] == -1) continue;
                childs[next[i]]++;
            }

            // Ready new operations (and in replan mode ready old ones) start at job start plus their
            // own offset. In keep-old mode old operations are queued per recorded segment whether or
            // not they have predecessors, and free windows are always queued at their recorded times.
            for (int i = 0; i < operations_cnt; i++)
            {
                if (childs[i] == 0 && (state[i] == S_NORMAL || (state[i] == S_OLD && update == 0)))
                {
                    Operation n = new Operation();
                    n.job_id = job[i];
                    n.oper_id = i;
                    // Job start 1000 and offset 50 queue the item at 1050.
                    n.start = offset[i] + (long)jobstart[job[i]];
                    n.time = time[i];
                    n.seg_id = 0;
                    PushJob(n);
                }
                else if (state[i] == S_OLD && update == 1)
                {
                    //Childów też może nie być ponieważ joby mogą się składać wyłącznie ze starych operacji
                    for (int k = 0; k < oldstime[i].Count; k++)
                    {
                        Operation n = new Operation();
                        n.job_id = job[i];
                        n.oper_id = i;
                        n.start = oldstart[i][k];
                        n.time = oldstime[i][k];
                        n.seg_id = k;
                        PushJob(n);
                    }
                }
                else if (state[i] == S_PAUSE )
                {
                    for (int k = 0; k < oldstime[i].Count; k++)
                    {
                        Operation n = new Operation();
                        n.job_id = job[i];
                        n.oper_id = i;
                        n.start = oldstart[i][k];
                        n.time = oldstime[i][k];
                        n.seg_id = k;
                        PushJob(n);
                    }
                }
            }

            // Fresh result lists, so lists the best plan still references are left untouched.
            for (int i=0; i<operations_cnt; i++)
            {
                start[i] = new List<long>();
                machine[i] = new List<int>();
                stime[i] = new List<long>();
            }

            // Forward operations of a job with negative priority become backward items, and the
            // state array keeps this for the later runs.
            for (int i = 0; i < operations_cnt; i++)
            {
                if ((int)prio[(job[i])] < 0)
                {
                    if (state[i] == S_REVERSE)
                        continue;
                    else if (state[i] == S_NORMAL)
                    {
                        state[i] = S_REVERSE;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            
            // Backward planning starts from a job's last operation (no successor), placed to end
            // at the job deadline; windows on its machines are unrolled up to that end first.
            // Deadline 5000 and time 200 give start 4800.
            for (int i = 0; i < operations_cnt; i++)
            {
                if (state[i] == S_REVERSE && next[i] == -1)
                {
                    Operation j = new Operation();
                    j.job_id = job[i];
                    j.oper_id = i;
                    j.start = (long)deadline[(job[i])] - time[i];
                    j.time = time[i];
                    for (int mi = 0; mi < machines[j.oper_id].Length; mi++)
                    {
                        GetAndExpandOperators(machines[j.oper_id][mi],0, j.start + j.time);
                        GetAndExpandResources(machines[j.oper_id][mi],0, j.start + j.time);
                    }
                    PushJob(j);
                }
            }
        }

        #endregion service

        #region external interface

        /// <summary>
        /// Capacity starts at 3 and AddOperation doubles it. The -1 entries serve operations
        /// without a job: no tolerance, no deadline and the highest priority. jobstart stays null
        /// until SetJobParams creates it, and PrepareData needs it.
        /// </summary>
        public Serializer()
        {
            
            job = new int[3];       // tablica z nr jobów, do których należą poszczególne operacje
            oper = new int[3];      // tablica z nr operacji
            time = new long[3];     // czasy operacji
            offset = new long[3];   // przesunięcia 
            r_next = new int[3];    // bez korekty
            machines = new int[3][]; // tablica dostępnych maszyn
            state = new int[3];     // status
            oldstart = new List<long>[3];       // "historyczne czasy rozpoczęcia"
            oldmachine = new List<int>[3]; // historyczne nr. maszyn
            oldstime = new List<long>[3];       // "historyczne czasy operacji w maszynie"
            start = new List<long>[3];       // wynikowe rozpoczęcia operacji
            machine = new List<int>[3];       // na których maszynach szeregowane są operacje w wynikowej "start"
            stime = new List<long>[3];       // czasy operacji w wynikowej tablicy

            prio = new Hashtable();         // Priorytety jobów
            deadline = new Hashtable();     // Terminy jobów
            tol = new Hashtable();          // Tolerancja jobów
            operators = new Dictionary<int, List<Operator>>();    // Operatorzy jobów
            resources = new Dictionary<int,List<Operator>>(); // Maszyny jobów
            split = new Dictionary<int, bool>();  // Czyoperacja jest podzielna
            tol.Add( -1, (long)-1 );        // Operacje bez przypisanego joba. Po deadline!
            deadline.Add( -1, Int64.MaxValue);                // Można zrobić w dowolnym czasie
            prio.Add( -1, Int32.MaxValue );      


            operations_cnt = 0;             // Na razie nie ma operacji
            heap_size = 0;                  // Nie ma kupki
            heap_count = 0;                 // W kupce nie ma operacji

        }


        /// <summary>
        /// Wywoływana przy zmianie danych operacji. Ustawia jej parametry
        /// </summary>
        /// <param name="operid"></param>
        /// <param name="jobid"></param>
        /// <param name="onext"></param>
        /// <param name="ooffset"></param>
        /// <param name="otime"></param>
        /// <param name="omachines"></param>
        /// <param name="ostate"></param>
        /// <param name="ooldstart"></param>
        /// <param name="ooldmachine"></param>
        /// <param name="ostime"></param>
        public void UpdateOperation(int operid, int jobid, int onext, long ooffset, long otime, int[] omachines, int ostate, long[] ooldstart, int[] ooldmachine, long[] ostime)
        {
            // A free window is normalised to job -1 with no successor, its single recorded machine
            // and its recorded start as offset; ooldmachine and ooldstart must then hold at least
            // one value.
            if (ostate == S_PAUSE)
            {
                jobid = -1;
                onext = -1;
                omachines = new int[1]; omachines[0] = ooldmachine[0];
                ooffset = ooldstart[0];
            }
            // The slot comes from deoper, built by the previous PrepareData; an unknown job and
            // operation pair unboxes null here and throws.
            int di = (int)deoper[PTag(jobid, operid)];
            r_next[di] = onext;
            offset[di] = ooffset;
            time[di] = otime;
            machines[di] = omachines;
            if (ostate == S_PAUSE)
            {
                // For a free window the result lists are set directly, so its placement is known
                // without a run.
                machine[di] = new List<int>(ooldmachine);
                start[di] = new List<long>(ooldstart);
                stime[di] = new List<long>(ostime);
            }
            if (ooldmachine == null) ooldmachine = new int[0];
            if (ooldstart == null) ooldstart = new long[0];
            if (ostime == null) ostime = new long[0];
            oldmachine[di] = new List<int>(ooldmachine);
            oldstart[di] = new List<long>(ooldstart);
            oldstime[di] = new List<long>(ostime);
            state[di] = ostate;
            // PrepareData runs again after every update, rebuilding the lookup tables and the
            // machine count.
            PrepareData();
        }


        /// <summary>
        /// wywoływane przy wydłużeniach - uaktualnia początki operacji oraz stan
        /// </summary>
        /// <param name="operid"></param>
        /// <param name="jobid"></param>
        /// <param name="ostate"></param>
        /// <param name="ooldstart"></param>
        /// <param name="ooldmachine"></param>
        /// <param name="ooldtime"></param>
        public void UpdateOperation(int operid, int jobid, int ostate, long[] ooldstart, int[] ooldmachine, long[] ooldstime)
        {
            // Changes only state and the recorded segments; timing, successor and allowed machines
            // stay as they were.
            if (ostate == S_PAUSE)
            {
                jobid = -1;
            }
            int di = (int)deoper[PTag(jobid, operid)];
            state[di] = ostate;
            oldstart[di] = new List<long>(ooldstart);
            oldmachine[di] = new List<int>(ooldmachine);
            oldstime[di] = new List<long>(ooldstime);
            PrepareData();
        }


        /// <summary>
        /// Przygotowuje dane po wszystkich aktualizacjach
        /// </summary>
        public void PrepareData()
        {
            // Job -1 starts at 0, so jobless operations have a start when they are queued.
            jobstart[-1] = (long)0;
            Expand();

            // Jeżeli nie ma operacji, to niech nie będzie planu...
            if (operations_cnt == 0) throw new NoOperationsException();

            // Sprawdzenie czy operacja niepołączona z jobem nie posiada tych samych nr. operacji co job, który chciałby do niego należeć
            for (int i = 0; i < operations_cnt; i++)
            {
                // Every operation's job must have been registered with SetJobParams, otherwise
                // JobNotSetException is thrown.
                if (!tol.ContainsKey(job[i]) && job[i] != -1)
                    throw new JobNotSetException(job[i]);
            }

            // Wszelkie nieregularności poprawione

            // Utworzenie tablic zależności oraz innych
            deoper = new Hashtable();
            // Hashtable.Add throws on a repeated key, so two operations with the same job and
            // operation number stop PrepareData here.
            for (int i = 0; i < operations_cnt; i++)
            {
                deoper.Add(PTag(job[i], oper[i]), i);
            }
            next = new int[r_next.Length];
            for (int i = 0; i < operations_cnt; i++)
            {
                // Successor numbers are resolved only within the same job; an unknown number
                // becomes -1, which makes the operation a job end.
                if (r_next[i] != -1 && deoper[PTag(job[i], r_next[i])]!=null) 
                    next[i] = (int)deoper[ PTag( job[i], r_next[i] ) ];
                else next[i] = -1;
            }


            // Zamień na kupkę, wyrzucimy część operacji i tak nie będziemy się w nią wchodzić

            heap_size = 3;
            // The heap restarts empty with capacity 3, since slot 0 is unused.
            heap = new Operation[heap_size];
            heap_count = 0;

            // machine_cnt is the highest machine number plus one: allowed lists {0,2} and {1} give
            // 3.
            machine_cnt = 0;
            for (int i = 0; i < operations_cnt; i++)
            {
                for (int j=0; j<machines[i].Length; j++)
                    if (machines[i][j] > machine_cnt)
                        machine_cnt = machines[i][j];
            }
            machine_cnt++;

            // The master windows are sorted after all additions; each run copies them in this
            // order.
            foreach (int i in operators.Keys)
            {
                int m = i;
                operators[m].Sort();
            }
            foreach (int i in resources.Keys)
            {
                int m = i;
                resources[m].Sort();
            }
        }

        /// <summary>
        /// Ustawia parametry joba
        /// </summary>
        /// <param name="jobnr"></param>
        /// <param name="jstart"></param>
        /// <param name="jdeadline"></param>
        /// <param name="jprio"></param>
        /// <param name="jtol"></param>
        /// <param name="right"></param>
        public void SetJobParams(int jobnr, long jstart, long jdeadline, int jprio, long jtol, bool right, bool splittable)
        {
            // The tables are created on first use, so SetJobParams also works if a table is null.
            if (deadline == null)
            {
                deadline = new Hashtable();
            }
            if (prio == null)
            {
                prio = new Hashtable();
            }
            if (tol == null)
            {
                tol = new Hashtable();
            }
            if (jobstart == null)
            {
                jobstart = new Hashtable();
            }
            if (split == null)
            {
                split = new Dictionary<int, bool>();
            }
            // Planning backwards from the deadline is requested by making the priority negative,
            // priority 0 included. PreSerialize reads the sign.
            if (right) jprio = - Math.Abs(jprio) - 1;
            deadline[jobnr] = jdeadline;
            // Backward jobs store -|p| - 1: priority 0 becomes -1, 5 becomes -6 and -3 becomes -4.
            prio[jobnr] = jprio;
            tol[jobnr] = jtol;
            jobstart[jobnr] = jstart;
            split[jobnr] = splittable;
        }

        /// <summary>
        /// retrieve properities of a job
        /// </summary>
        /// <param name="jobnr"></param>
        /// <param name="jstart"></param>
        /// <param name="jdeadline"></param>
        /// <param name="jprio"></param>
        /// <param name="jtol"></param>
        public void GetJobParams(int jobnr, out long jstart, out long jdeadline, out int jprio, out long jtol)
        {
            // Returns the stored values, so a backward job reports its rewritten negative
            // priority; an unknown job unboxes null and throws.
            jdeadline = (long)deadline[jobnr];
            jstart = (long)jobstart[jobnr];
            jprio = (int)prio[jobnr];
            jtol = (long)tol[jobnr];
        }

        /// <summary>
        /// Dodaje operację z wolnym oknem
        /// </summary>
        /// <param name="id"></param>
        /// <param name="machinenr"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public void AddMachinePause(int id, int machinenr, long from, long to)
        {
            // Registers [from, to) as a free window on one machine: job -1, no successor, offset
            // from, and one recorded segment at from.
            AddOperation(-1, id, -1, from, to - from, new int[] { machinenr }, S_PAUSE, new long[] { from }, new int[] { machinenr }, new long[] { to - from });
        }

        /// <summary>
        /// zapamiętuje obiekty typu DevExpress.XtraScheduler.Appointment do rozwinięcia na listę wolnych okien
        /// </summary>
        /// <param name="id"></param>
        /// <param name="machinenr"></param>
        /// <param name="app"></param>
        public void AddMachinePauseX(int id, int machinenr, Appointment[] app)
        {
            // The appointments are only stored here; PrepareData unrolls them through Expand.
            if (pausesToExpand == null)
                pausesToExpand = new LinkedList<AppInfo>();

            AppInfo ai = new AppInfo();
            ai.id = id; ai.machinenr = machinenr; ai.app = app;
            pausesToExpand.AddLast(ai);
        }

        /// <summary>
        /// Dodaje nową operację. Wymaga ustawionych jobów.
        /// </summary>
        /// <param name="jobnr"></param>
        /// <param name="opernr"></param>
        /// <param name="onext"></param>
        /// <param name="ooffset"></param>
        /// <param name="otime"></param>
        /// <param name="tpz"></param>
        /// <param name="omachines"></param>
        public void AddNewOperation(int jobnr, int opernr, int onext, long ooffset, long otime, long tpz, int[] omachines)
        {
            // Registers an S_NORMAL operation with no recorded placement.
            AddOperation(jobnr, opernr, onext, ooffset, otime, omachines, S_NORMAL, null, null, null);
        }

        /// <summary>
        /// Dodaje starą operację z jakimś tam flagami
        /// </summary>
        /// <param name="jobnr"></param>
        /// <param name="opernr"></param>
        /// <param name="onext"></param>
        /// <param name="ooffset"></param>
        /// <param name="otime"></param>
        /// <param name="tpz"></param>
        /// <param name="omachines"></param>
        /// <param name="ooldstart"></param>
        /// <param name="ooldmachine"></param>
        /// <param name="ooldstime"></param>
        public void AddOldOperation(int jobnr, int opernr, int onext, long ooffset, long otime, long tpz, int[] omachines, long[] ooldstart, int[] ooldmachine, long[] ooldstime)
        {
            // Registers an S_OLD operation with its recorded segments, which pinned runs reuse as
            // starts and machines.
            AddOperation(jobnr, opernr, onext, ooffset, otime, omachines, S_OLD, ooldstart, ooldmachine, ooldstime);

        }

        /// <summary>
        /// Dodaje operacje
        /// </summary>
        /// <param name="jobnr"></param>
        /// <param name="opernr"></param>
        /// <param name="onext"></param>
        /// <param name="ooffset"></param>
        /// <param name="otime"></param>
        /// <param name="omachines"></param>
        /// <param name="ostate"></param>
        /// <param name="ooldstart"></param>
        /// <param name="ooldmachine"></param>
        /// <param name="ooldstime"></param>
        private void AddOperation(int jobnr, int opernr, int onext, long ooffset, long otime, int[] omachines, int ostate, long[] ooldstart, int[] ooldmachine, long[] ooldstime)
        {
            // The per-slot arrays double together when full (3, 6, 12, ...), so one slot index
            // stays valid in all of them.
            if (operations_cnt >= job.Length)
            {
                // musi być więcej miejsca
                int newsize = job.Length * 2;
                int[] ajob = new int[newsize];
                int[] aoper = new int[newsize];
                long[] atime = new long[newsize];
                long[] aoffset = new long[newsize];
                int[] ar_next = new int[newsize];
                int[] astate = new int[newsize];
                int[][] amachines = new int[newsize][];
                List<long>[] aoldstart = new List<long>[newsize];
                List<int>[] aoldmachine = new List<int>[newsize];
                List<long>[] aoldstime = new List<long>[newsize];
                List<long>[] astart = new List<long>[newsize];
                List<int>[] amachine = new List<int>[newsize];
                List<long>[] astime = new List<long>[newsize];
                job.CopyTo(ajob, 0);
                oper.CopyTo(aoper, 0);
                time.CopyTo(atime, 0);
                offset.CopyTo(aoffset, 0);
                r_next.CopyTo(ar_next, 0);
                state.CopyTo(astate, 0);
                machines.CopyTo(amachines, 0);
                oldmachine.CopyTo(aoldmachine, 0);
                oldstart.CopyTo(aoldstart, 0);
                oldstime.CopyTo(aoldstime, 0);
                start.CopyTo(astart, 0);
                machine.CopyTo(amachine, 0);
                stime.CopyTo(astime, 0);
                time.CopyTo(atime, 0);
                job = ajob;
                oper = aoper;
                time = atime;
                offset = aoffset;
                r_next = ar_next;
                state = astate;
                machines = amachines;
                oldstart = aoldstart;
                oldmachine = aoldmachine;
                oldstime = aoldstime;
                start = astart;
                machine = amachine;
                stime = astime;
            }

            if (ooldstart == null) ooldstart = new long[0];
            if (ooldmachine == null) ooldmachine = new int[0];
            if (ooldstime == null) ooldstime = new long[0];

            job[operations_cnt] = jobnr;
            oper[operations_cnt] = opernr;
            time[operations_cnt] = otime;
            offset[operations_cnt] = ooffset;
            r_next[operations_cnt] = onext;
            state[operations_cnt] = ostate;
            machines[operations_cnt] = omachines;
            oldstart[operations_cnt] = new List<long>(ooldstart);
            oldmachine[operations_cnt] = new List<int>(ooldmachine);
            oldstime[operations_cnt] = new List<long>(ooldstime);
            start[operations_cnt] = new List<long>();
            machine[operations_cnt] = new List<int>();
            stime[operations_cnt] = new List<long>();


            // A recorded placement is also copied into the result lists, so the Retrieve methods
            // report it before any run.
            if (ooldmachine != null && ooldstart != null && ooldstart.Length > 0 && ooldmachine.Length > 0)
            {
                foreach (long ostart in ooldstart)
                    start[operations_cnt].Add(ostart);
                foreach (int omach in ooldmachine)
                    machine[operations_cnt].Add(omach);
                foreach (long ostime in ooldstime)
                    stime[operations_cnt].Add(ostime);
            }
 

            // A job without a priority entry gets 0, which the int unboxing in cmp and
            // PreSerialize needs.
            if (prio[(job[operations_cnt])] == null) prio[(job[operations_cnt])] = 0; 
            operations_cnt++;


        }

        /// <summary>
        /// Lookup key for deoper: job 3, operation 7 gives "3:7".
        /// </summary>
        private string PTag(int job, int oper)
        {
            return job.ToString() + ":" + oper.ToString();
        }
        
        /// <summary>
        /// Adds a resource window for machinenr. Resources are always exclusive, and a positive
        /// recurrence marks the window for unrolling.
        /// </summary>
        public void AddResource(int opernr, int machinenr, long start, long time, TimeSpan recurrence)
        {
            if (!resources.ContainsKey(machinenr))
                resources[machinenr] = new List<Operator>();
            Operator o = new Operator();
            o.oper_id = opernr;
            o.machine_id = machinenr;
            o.start = start;
            o.time = time;
            o.exclusive = true;
            o.recurrence = recurrence;
            o.recurring = recurrence.Ticks > 0;
            resources[machinenr].Add(o);
        }

        /// <summary>
        /// Adds an operator window for machinenr; a positive recurrence marks it for unrolling, and
        /// exclusive makes its use on one machine cut its windows on the others.
        /// </summary>
        public void AddOperator(int opernr, int machinenr, long start, long time, TimeSpan recurrence, bool exclusive)
        {
            if (!operators.ContainsKey(machinenr))
            {
                   operators[machinenr] = new List<Operator>();
            }
            Operator o = new Operator();
            o.oper_id = opernr;
            o.machine_id = machinenr;
            o.start = start;
            o.time = time;
            o.exclusive = exclusive;
            o.recurrence = recurrence;
            o.recurring = recurrence.Ticks > 0;
            operators[machinenr].Add(o);
        }

        /// <summary>
        /// @see AddMachinePauseX(...)
        /// </summary>
        /// <param name="opernr"></param>
        /// <param name="machinenr"></param>
        /// <param name="exclusive"></param>
        /// <param name="app"></param>
        public void AddOperatorX(int opernr, int machinenr, bool exclusive, Appointment[] app)
        {
            // The appointments are only stored here; PrepareData unrolls them into one-off
            // operator windows.
            if (operToExpand == null)
                operToExpand = new LinkedList<AppInfo>();

            AppInfo ai = new AppInfo();
            ai.id = opernr; ai.machinenr = machinenr; ai.app = app; ai.excl = exclusive;
            operToExpand.AddLast(ai);
        }

        #region retrieving data
        /// <summary>
        /// pobiera wynikowe dane operacji na podstawie nr joba i operacji
        /// </summary>
        /// <param name="jobnr"></param>
        /// <param name="opernr"></param>
        /// <param name="onext"></param>
        /// <param name="ooffset"></param>
        /// <param name="otime"></param>
        /// <param name="omachines"></param>
        /// <param name="ostate"></param>
        /// <param name="ostarts"></param>
        /// <param name="otimes"></param>
        public void RetrieveData(int jobnr, int opernr, out int onext, out long ooffset, out long otime, out int[] omachines, out int ostate, out long[] ostarts, out long[] otimes)
        {
            // omachines returns the machines the result actually used, one per segment, not the
            // allowed list; the slot comes from deoper.
            int j;
            j = (int)deoper[PTag(jobnr, opernr)];
            onext = r_next[j];
            ooffset = offset[j];
            otime = time[j];
            omachines = machine[j].ToArray();
            ostate = state[j];
            ostarts = start[j].ToArray();
            otimes = stime[j].ToArray();
        }

        /// <summary>
        /// pobiera dane związane z operacją
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="jobnr"></param>
        /// <param name="opernr"></param>
        /// <param name="onext"></param>
        /// <param name="ooffset"></param>
        /// <param name="otime"></param>
        /// <param name="omachines"></param>
        /// <param name="omachine"></param>
        /// <param name="ostate"></param>
        /// <param name="ostart"></param>
        /// <param name="ostime"></param>
        public void RetrieveDataByID(int oid, out int jobnr, out int opernr, out int onext, out long ooffset, out long otime, out int[] omachines, out int[] omachine, out int ostate, out long[] ostart, out long[] ostime)
        {
            // Returns both the allowed machines (omachines) and the machines used per result
            // segment (omachine), looked up by slot index.
            jobnr = job[oid];
            opernr = oper[oid];
            onext = r_next[oid];
            ooffset = offset[oid];
            otime = time[oid];
            omachine = machine[oid].ToArray();
            omachines = machines[oid];
            ostate = state[oid];
            ostart = start[oid].ToArray();
            ostime = stime[oid].ToArray();
        }

        /// <summary>
        /// pobiera podstawowe dane związane z operacją
        /// </summary>
        /// <param name="oid"></param>
        /// <param name="jobnr"></param>
        /// <param name="opernr"></param>
        /// <param name="onext"></param>
        /// <param name="ooffset"></param>
        /// <param name="otime"></param>
        /// <param name="omachines"></param>
        public void RetrieveDataByID(int oid, out int jobnr, out int opernr, out int onext, out long ooffset, out long otime, out int[] omachines)
        {
            // Returns only the input data of a slot, looked up by slot index.
            jobnr = job[oid];
            opernr = oper[oid];
            onext = r_next[oid];
            ooffset = offset[oid];
            otime = time[oid];
            omachines = machines[oid];
        }

        /// <summary>
        /// Both values are 0 until PreSerialize has allocated the arrays. During a run zajetosc is
        /// remaining load; after Serialize it is total scheduled time on the machine.
        /// </summary>
        public void RetrieveMachineStats(int mid, out long used, out long lastoper)
        {
            if (zajetosc != null)
                used = zajetosc[mid];
            else
                used = 0;
            if (lastop != null)
                lastoper = lastop[mid];
            else
                lastoper = 0;
        }
#endregion retrieving data

        #region auxiliary methods
        public int MachineCnt(){ return machine_cnt; }
        public int OperationCnt(){ return operations_cnt; }
        /// <summary>
        /// Counts tolerance entries, which include the -1 entry the constructor adds.
        /// </summary>
        public int JobCnt() { return tol.Keys.Count; }

        /// <summary>
        /// Latest end over placed operations, where the end is the last segment start plus the full
        /// operation time; 0 when nothing is placed.
        /// </summary>
        public long TotalTime()
        {
            long res = 0;
            for (int i = 0; i < operations_cnt; i++)
                if (start[i].Count>0 && start[i][start[i].Count - 1] + time[i] > res)
                    res = start[i][start[i].Count-1] + time[i];
            return res;
        }

        /// <summary>
        /// Built once and cached until PreSerialize clears it. The unrolling horizon is the last
        /// end of the machine asked for first, and it applies to every machine.
        /// </summary>
        internal List<Operator> Operators(int machine)
        {
            if (operators_vis == null)
                PrepareOperatorsVis(lastop[machine]);
            return operators_vis.ContainsKey(machine) ? operators_vis[machine] : new List<Operator>();
        }

        /// <summary>
        /// Copies the master windows, so unrolling them for display leaves both the masters and the
        /// run copies untouched.
        /// </summary>
        internal void PrepareOperatorsVis(long expandto)
        {
            operators_vis = new Dictionary<int, List<Operator>>();

            foreach (int m in operators.Keys)
            {
                List<Operator> op = operators[m];
                List<Operator> opt = new List<Operator>();
                foreach (Operator o in op)
                {
                    Operator to = new Operator();
                    to.exclusive = o.exclusive;
                    to.machine_id = o.machine_id;
                    to.oper_id = o.oper_id;
                    to.start = o.start;
                    to.time = o.time;
                    to.recurrence = o.recurrence;
                    to.recurring = o.recurring;
                    opt.Add(to);
                }

                operators_vis[m] = opt;
                GetAndExpandOperators(operators_vis[m], 0, expandto);
            }
        }

        /// <summary>
        /// Built once and cached until PreSerialize clears it, with the last end of the first
        /// machine asked for as the horizon for all machines.
        /// </summary>
        internal List<Operator> Resources(int machine)
        {
            if (resources_vis == null)
                PrepareResourcesVis(lastop[machine]);
            return resources_vis.ContainsKey(machine) ? resources_vis[machine] : new List<Operator>();
        }

        /// <summary>
        /// Copies the master resource windows before unrolling them up to expandto for display.
        /// </summary>
        internal void PrepareResourcesVis(long expandto)
        {
            resources_vis = new Dictionary<int, List<Operator>>();

            foreach (int m in resources.Keys)
            {
                List<Operator> op = resources[m];
                List<Operator> opt = new List<Operator>();
                foreach (Operator o in op)
                {
                    Operator to = new Operator();
                    to.exclusive = o.exclusive;
                    to.machine_id = o.machine_id;
                    to.oper_id = o.oper_id;
                    to.start = o.start;
                    to.time = o.time;
                    to.recurrence = o.recurrence;
                    to.recurring = o.recurring;
                    opt.Add(to);
                }

                resources_vis[m] = opt;
                GetAndExpandResources(resources_vis[m], 0, expandto);
            }
        }



        #endregion auxiliary methods

        #endregion external interface
    }



}
