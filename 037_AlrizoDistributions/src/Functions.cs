using System;

namespace Alrizo.Distributions
{
    /// <summary>
    /// C#-implementations of statistical functions.
    /// </summary>
    public abstract class Functions
    {
        private const double DEG_TO_RAD = Math.PI / 180;
        private const double RAD_TO_DEG = 180 / Math.PI;

        /// <summary>
        /// The random number generator used by the Random* class
        /// methods, in case it's required by other methods below.
        /// </summary>
        public abstract RandomStream DefaultRandomGenerator
        {
            get;
            set;
        }

        //------------------------- UNIFORM DISTRIBUTION -------------------------//
        /// <summary>
        /// Uniformly distributed random real number in [0, 1].
        /// </summary>
        /// <returns>Random real number drawn from U[0, 1] using the <b>Random</b> class generator.</returns>
        public double Uniform()
        {
            return Uniform(DefaultRandomGenerator);
        }

        /// <summary>
        /// Uniformly distributed random real number in [0, 1].
        /// </summary>
        /// <param name="rng">Random number generator OR- nameof(DefaultRandomGenerator)</param>
        /// <returns>Random real number drawn from U[0, 1] using the rng instantiation.</returns>
        public static double Uniform(RandomStream rng)
        {
            return rng.Next();
        }

        /// <summary>
        /// Uniformly distributed positive random real number in (0, 1].
        /// </summary>
        /// <returns>Random real number drawn from U(0, 1] using the <b>Random</b> class generator.</returns>
        public double UniformPositive()
        {
            return UniformPositive(DefaultRandomGenerator);
        }

        /// <summary>
        /// Uniformly distributed positive random real number in (0, 1].
        /// </summary>
        /// <param name="rng">Random number generator OR- nameof(DefaultRandomGenerator)</param>
        /// <returns>Random real number drawn from U(0, 1] using the rng instantiation.</returns>
        public static double UniformPositive(RandomStream rng)
        {
            double x;
            do
            {
                x = rng.Next();
            } while (x == 0);

            return x;
        }

        /// <summary>
        /// Uniformly distributed random real number in [0, r].
        /// </summary>
        /// <param name="r">Upper bound</param>
        /// <returns>Random real number drawn from U[0, <i>r</i>] using the <b>Random</b> class generator.</returns>
        public double Uniform(double r)
        {
            return Uniform(r, DefaultRandomGenerator);
        }


        /// <summary>
        /// Uniformly distributed random real number in [0, r].
        /// </summary>
        /// <param name="r">Upper bound</param>
        /// <param name="rng">Random number generator OR- nameof(DefaultRandomGenerator)</param>
        /// <returns>Random real number drawn from U[0, <i>r</i>] using the rng instantiation.</returns>
        public static double Uniform(double r, RandomStream rng)
        {
            return Uniform(rng) * r;
        }


        /// <summary>
        /// Uniformly distributed random real number from [<i>min</i>, <i>max</i>].
        /// </summary>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <returns>Random real number drawn from U[<i>min</i>, <i>max</i>] using the <b>Random</b> class generator.</returns>
        public double Uniform(double min, double max)
        {
            return (Uniform(DefaultRandomGenerator)) * (max - min) + min;
        }

        /// <summary>
        /// Uniformly distributed random real number from [<i>min</i>, <i>max</i>].
        /// </summary>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from U[<i>min</i>, <i>max</i>] using the rng instantiation.</returns>
        public static double Uniform(double min, double max, RandomStream rng)
        {
            return Uniform(rng) * (max - min) + min;
        }

        /// <summary>
        /// Uniformly distributed random integer from [0, r].
        /// </summary>
        /// <param name="r">Upper bound</param>
        /// <returns>Random integer, uniformly drawn from [0, r] using the <b>Random</b> class generator.</returns>
        public int UniformDiscrete(int r)
        {
            return UniformDiscrete(r, DefaultRandomGenerator);
        }

        /// <summary>
        /// Uniformly distributed random integer in [0, r].
        /// </summary>
        /// <param name="r">Upper bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random integer, uniformly drawn from [0, r] using the rng instantiation. 
        /// Possible values are [0, 1, &#8230; <i>r</i>].</returns>
        public static int UniformDiscrete(int r, RandomStream rng)
        {
            return (int)(Uniform(rng) * (r + 1));
        }

        /// <summary>
        /// Uniformly distributed random integer from [<i>min</i>, <i>max</i>].
        /// </summary>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <returns>Random integer, uniformly drawn from [<i>min</i>, <i>max</i>] using the <b>Random</b> class generator.</returns>
        public int UniformDiscrete(int min, int max)
        {
            return ((int)((this.Uniform()) * (max - min + 1))) + min;
        }

        /// <summary>
        /// Uniformly distributed random integer in [<i>min</i>, <i>max</i>].
        /// i.e. if you have a dice game, and you want to rool a dice, then use dice = UniformDiscrete(1, 6, rng);
        /// </summary>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random integer, uniformly drawn from [<i>min</i>, <i>max</i>] using the rng instantiation. 
        /// Possible values are [<i>min</i>, <i>min</i> + 1, &#8230; <i>max</i>-1, <i>max</i>].</returns>
        public static int UniformDiscrete(int min, int max, RandomStream rng)
        {
            return ((int)((Uniform(rng)) * (max - min + 1))) + min;
        }

        //------------------------- BERNOULLI DISTRIBUTION -------------------------//

        /// <summary>
        /// Bernoulli distribution.
        /// </summary>
        /// <remarks>Returns 1 with probability <i>p</i>, otherwise returns 0.</remarks>
        /// <param name="p">Probability</param>
        /// <returns>Random real number drawn from Bernoulli(<i>p</i>) using the <b>Random</b> class generator.</returns>
        public double Bernoulli(double p)
        {
            return Bernoulli(p, DefaultRandomGenerator);
        }

        /// <summary>
        /// Bernoulli distribution.
        /// </summary>
        /// <remarks>Returns 1 with probability <i>p</i>, otherwise returns 0.</remarks>
        /// <param name="p">Probability</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Bernoulli(<i>p</i>) using the rng instantiation.</returns>
        public static double Bernoulli(double p, RandomStream rng)
        {
            return (Uniform(rng) >= p) ? 0 : 1; // bernoulli F(0) = (1-p), F(1) = p
        }

        //------------------------- BETA DISTRIBUTION -------------------------//
        /// <summary>
        /// Beta-distributed random real number.
        /// </summary>
        /// <remarks>Used for phase modeling.</remarks>
        /// <param name="alpha1">Shape parameter &alpha;1 (alpha 1)</param>
        /// <param name="alpha2">Shape parameter &alpha;2 (alpha 2)</param>
        /// <returns>Random real number drawn from Beta(&alpha;1, &alpha;2) using the <b>Random</b> class generator.</returns>
        public double Beta(double alpha1, double alpha2)
        {
            return Beta(alpha1, alpha2, DefaultRandomGenerator);
        }

        /// <summary>
        /// Beta-distributed random real number.
        /// </summary>
        /// <param name="alpha1">Shape parameter &alpha;1 (alpha 1)</param>
        /// <param name="alpha2">Shape parameter &alpha;2 (alpha 2)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Beta(&alpha;1, &alpha;2) using the rng instantiation.</returns>
        public static double Beta(double alpha1, double alpha2, RandomStream rng)
        {
            double x = Gamma(alpha1, rng);
            double y = Gamma(alpha2, rng);
            return x / (x + y);
        }

        /// <summary>
        /// Generalised Beta-distributed random real number.
        /// </summary>
        /// <param name="alpha1">Shape parameter &alpha;1 (alpha 1)</param>
        /// <param name="alpha2">Shape parameter &alpha;2 (alpha 2)</param>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <returns>Random real number drawn from Beta(&alpha;1, &alpha;2
        /// , <i>min</i>, <i>max</i>) using the <b>Random</b> class generator.</returns>
        public double Beta(double alpha1, double alpha2, double min, double max)
        {
            return Beta(alpha1, alpha2, min, max, DefaultRandomGenerator);
        }

        /// <summary>
        /// Generalised Beta-distributed random real number.
        /// </summary>
        /// <param name="alpha1">Shape parameter &alpha;1 (alpha 1)</param>
        /// <param name="alpha2">Shape parameter &alpha;2 (alpha 2)</param>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Beta(&alpha;1, &alpha;2
        /// , <i>min</i>, <i>max</i>) using the rng instantiation.</returns>
        public static double Beta(double alpha1, double alpha2, double min, double max, RandomStream rng)
        {
            return Beta(alpha1, alpha2, rng) * (max - min) + min;
        }

        //------------------------- BINOMIAL DISTRIBUTION -------------------------//

        /// <summary>
        /// Binomially distributed random integer.
        /// If draw(x, p) := (Uniform(0, 1) &lt;= p ? 1 : 0), then <b>Binomial()</b> = draw(0, p) + 
        /// draw(1, p) + &#8230; + draw(1, p); note n = 1
        /// </summary>
        /// <param name="p">Probability of returning 1</param>
        /// <returns>Random integer drawn from Binomial(<i>p</i> , 1) - Bernoulli(<i>p</i>) 
        /// using the <b>Random</b> class generator.</returns>
        public int Binomial(double p)
        {
            return Binomial(p, 1, DefaultRandomGenerator);
        }

        /// <summary>
        /// Binomially distributed random integer in [0, 1], note n = 1.
        /// </summary>
        /// <param name="p">Probability of returning 1</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random integer drawn from Binomial(<i>p</i>, 1) - Bernoulli(<i>p</i>) using the rng 
        /// instantiation.</returns>
        public static int Binomial(double p, RandomStream rng)
        {
            return Binomial(p, 1, rng);
        }

        /// <summary>
        /// Binomially distributed random integer. If draw(x, p) := (Uniform(0, 1) &lt;= p ? 1 : 0), 
        /// then <b>Binomial()</b> = draw(0, p) + draw(1, p) + &#8230; + draw(1, p).
        /// </summary>
        /// <param name="p">Probability of returning 1</param>
        /// <param name="n">Number of loops</param>
        /// <returns>Random integer drawn from Binomial(<i>p</i>, <i>n</i>) using the <b>Random</b> class 
        /// generator.</returns>
        public int Binomial(double p, int n)
        {
            return Binomial(p, n, DefaultRandomGenerator);
        }

        /// <summary>
        /// Binomially distributed random integer.
        /// If draw(x, p) := (Uniform(0, 1) &lt;= p ? 1 : 0), then <b>Binomial()</b> = draw(0, p) + 
        /// draw(1, p) + &#8230; + draw(1, p).
        /// </summary>
        /// <param name="p">Probability of returning 1</param>
        /// <param name="n">Number of loops</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random integer drawn from Binomial(<i>p</i>, <i>n</i>) using the rng instantiation.</returns>
        public static int Binomial(double p, int n, RandomStream rng)
        {
            const int cutoff = 10;
            int h = 0;

            while (n > cutoff)
            {
                // use approx. beta distr.

                int r = 1 + n / 2;
                int s = 1 + n - r;
                double X = Functions.Beta(r, s, rng);

                if (X >= p)
                {
                    n = r - 1;
                    p = p / X;
                }
                else
                {
                    h = h + r;
                    n = s - 1;
                    p = (p - X) / (1 - X);
                }
            }

            // toss the coin directly

            for (int j = 0; j < n; ++j)
            {
                if (Functions.Uniform(rng) < p) h = h + 1;
            }
            return h;
        }

        //------------------------- NEGATIVE BINOMIAL DISTRIBUTION -------------------------//

        /// <summary>
        /// Negative Binomially distributed integer.
        /// </summary>
        /// <param name="p">Probability</param>
        /// <param name="n">Number of successes.</param>
        /// <returns>Random integer drawn from NegativeBinomial(<i>p</i>, <i>n</i>) 
        /// using the <b>Random</b> class generator.</returns>
        public double NegativeBinomial(double p, double n)
        {
            return NegativeBinomial(p, n, DefaultRandomGenerator);
        }

        /// <summary>
        /// Negative Binomially distributed integer.
        /// </summary>
        /// <param name="p">Probability</param>
        /// <param name="n">Number of successes.</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random integer drawn from NegativeBinomial(<i>p</i>, <i>n</i>) using the rng instantiation.
        /// </returns>
        public static double NegativeBinomial(double p, double n, RandomStream rng)
        {
            return Functions.Poisson(Functions.Gamma(n, 1d, rng) * (1 - p) / p, rng);
        }

        //------------------------- CAUCHY DISTRIBUTION -------------------------//

        /// <summary>
        /// Cauchy-distributed random real number.
        /// </summary>
        /// <remarks>Used for multipoint performance metrics.</remarks>
        /// <param name="lambda">Scale parameter &lambda; (lambda)</param>
        /// <returns>Random real number drawn from Cauchy(<i>lambda</i>) using the <b>Random</b> class generator.</returns>
        public double Cauchy(double lambda)
        {
            return Cauchy(lambda, 0);
        }

        /// <summary>
        /// Cauchy-distributed random real number.
        /// </summary>
        /// <remarks>Used for multipoint performance metrics.</remarks>
        /// <param name="lambda">Scale parameter &lambda; (lambda)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Cauchy(<i>lambda</i>) using the rng instantiation.</returns>
        public static double Cauchy(double lambda, RandomStream rng)
        {
            return Cauchy(lambda, 0, rng);
        }

        /// <summary>
        /// Generalised Cauchy-distributed random real number.
        /// </summary>
        /// <remarks>Used for multipoint performance metrics.</remarks>
        /// <param name="lambda">Scale parameter &lambda; (lambda)</param>
        /// <param name="theta">Location parameter &theta; (theta)</param>
        /// <returns>Random real number drawn from Cauchy(<i>lambda</i>, <i>theta</i>) using the <b>Random</b> class generator.</returns>
        public double Cauchy(double lambda, double theta)
        {
            return Cauchy(lambda, theta, DefaultRandomGenerator);
        }

        /// <summary>
        /// Generalised Cauchy-distributed random real number.
        /// </summary>
        /// <remarks>Used for multipoint performance metrics.</remarks>
        /// <param name="lambda">Scale parameter &lambda; (lambda)</param>
        /// <param name="theta">Location parameter &theta; (theta)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Cauchy(<i>lambda</i>, <i>theta</i>) using the rng instantiation.</returns>
        public static double Cauchy(double lambda, double theta, RandomStream rng)
        {
            double u;
            do
            {
                u = Uniform(rng);
            } while (u == 0.5);
            return Math.Tan(Math.PI * u) * lambda + theta;
        }

        //------------------------- CHI DISTRIBUTION -------------------------//

        /// <summary>
        /// Chi^2-distributed random real number.
        /// </summary>
        /// <param name="nu">Degrees of freedom, &nu; (nu)</param>
        /// <returns>Random real number drawn from Chi2(<i>nu</i>) using the <b>Random</b> class generator.</returns>
        public double Chi2(double nu)
        {
            return Chi2(nu, DefaultRandomGenerator);
        }

        /// <summary>
        /// Chi^2-distributed random real number.
        /// </summary>
        /// <param name="nu">Degrees of freedom, &nu; (nu)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Chi2(<i>nu</i>) using the rng instantiation.</returns>
        public static double Chi2(double nu, RandomStream rng)
        {
            return (2 * Gamma_function(nu / 2, 1, rng));
        }

        /// <summary>
        /// Generalised Chi^2-distributed random real number
        /// </summary>
        /// <param name="nu">Degrees of freedom, &nu; (nu)</param>
        /// <param name="min">Lower bound</param>
        /// <returns>Random real number drawn from Chi2(<i>nu</i>, <i>min</i>) using the <b>Random</b> 
        /// class generator.</returns>
        public double Chi2(double nu, double min)
        {
            return Chi2(nu, min, DefaultRandomGenerator);
        }

        /// <summary>
        /// Generalised Chi^2-distributed random real number
        /// </summary>
        /// <param name="nu">Degrees of freedom, &nu; (nu)</param>
        /// <param name="min">Lower bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Chi2(<i>nu</i>, <i>min</i>) using the rng instantiation.</returns>
        public static double Chi2(double nu, double min, RandomStream rng)
        {
            return (2 * Gamma_function(nu / 2, 1, rng) + min);
        }

        //------------------------- ERLANG DISTRIBUTION -------------------------//

        /// <summary>
        /// Erlang-distributed random real number.
        /// </summary>
        /// <remarks>Special case of Gamma-distribution where &alpha; (alpha) = <i>m</i> and &beta; (beta) = 1 / <i>&beta;</i></remarks>
        /// <param name="beta">Shape parameter &beta; (beta)</param>
        /// <param name="m">Scale parameter <i>m</i></param>
        /// <returns>Random real number drawn from Erlang(1 / <i>beta</i>, <i>m</i>) using the <b>Random</b> 
        /// class generator.</returns>
        public double Erlang(double beta, int m)
        {
            return Erlang(beta, m, DefaultRandomGenerator);
        }

        /// <summary>
        /// Erlang-distributed random real number.
        /// Special case of Gamma-distribution where &alpha; (alpha) = <i>m</i> and &beta; (beta) = 1 / <i>beta</i>
        /// </summary>
        /// <param name="beta">Shape parameter &beta; (beta)</param>
        /// <param name="m">Scale parameter <i>m</i></param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Erlang(1 / <i>beta</i>, <i>m</i>) using the rng 
        /// instantiation.</returns>
        public static double Erlang(double beta, int m, RandomStream rng)
        {
            // a more direct way to sample Erlang is to sample m exponential distr.
            // result is the sum of the n exponential distribution samples.
            return Gamma_function(m, beta, rng);
        }

        /// <summary>
        /// Generalised Erlang-distributed random real number.
        /// </summary>
        /// <remarks>Special case of Gamma-distribution where &alpha; (alpha) = <i>m</i> and &beta; (beta) = 1 / <i>beta</i></remarks>
        /// <param name="beta">Shape parameter &beta; (beta)</param>
        /// <param name="m">Scale parameter <i>m</i></param>
        /// <param name="min">Lower bound</param>
        /// <returns>Random real number drawn from Erlang(1 / <i>beta</i>, <i>m</i>, <i>min</i>) using the 
        /// <b>Random</b> class generator.</returns>
        public double Erlang(double beta, int m, double min)
        {
            return Erlang(beta, m, min, DefaultRandomGenerator);
        }

        /// <summary>
        /// Generalised Erlang-distributed random real number.
        /// </summary>
        /// <remarks>Special case of Gamma-distribution where &alpha; (alpha) = <i>m</i> and &beta; (beta) = 1 / <i>beta</i></remarks>
        /// <param name="beta">Shape parameter &beta; (beta)</param>
        /// <param name="m">Scale parameter <i>m</i></param>
        /// <param name="min">Lower bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Erlang(1 / <i>beta</i>, <i>m</i>, <i>min</i>) using the rng 
        /// instantiation.</returns>
        public static double Erlang(double beta, int m, double min, RandomStream rng)
        {
            return (Gamma_function(m, beta, rng) + min);
        }

        //------------------------- EXPONENTIAL DISTRIBUTION -------------------------//

        /// <summary>
        /// Exponentially distributed random real number.
        /// </summary>
        /// <returns>Random real number drawn from Exponential(1.0) using the <b>Random</b> class generator.</returns>
        public double Exponential()
        {
            return Exponential(DefaultRandomGenerator);
        }

        /// <summary>
        /// Exponentially distributed random real number.
        /// </summary>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Exponential(1.0) using the rng instantiation.</returns>
        public static double Exponential(RandomStream rng)
        {
            return Exponential(1d, rng);
        }

        /// <summary>
        /// Exponentially distributed random real number.
        /// </summary>
        /// <param name="lambda">Scale parameter &lambda; (lambda)</param>
        /// <returns>Random real number drawn from Exponential(<i>lambda</i>) using the <b>Random</b> 
        /// class generator.</returns>
        public double Exponential(double lambda)
        {
            return Exponential(lambda, DefaultRandomGenerator);
        }

        /// <summary>
        /// Exponentially distributed random real number.
        /// </summary>
        /// <param name="lambda">Scale parameter &lambda; (lambda)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Exponential(<i>lambda</i>) using the rng instantiation.</returns>
        public static double Exponential(double lambda, RandomStream rng)
        {
            return -Math.Log(UniformPositive(rng)) / lambda;
        }

        /// <summary>
        /// Generalised Exponentially distributed random real number.
        /// </summary>
        /// <param name="lambda">Scale parameter &lambda; (lambda)</param>
        /// <param name="min">Lower bound</param>
        /// <returns>Random real number drawn from Exponential(<i>lambda</i>, <i>min</i>) using the 
        /// <b>Random</b> class generator.</returns>
        public double Exponential(double lambda, double min)
        {
            return Exponential(lambda, min, DefaultRandomGenerator);
        }

        /// <summary>
        /// Generalised Exponentially distributed random real number.
        /// </summary>
        /// <param name="lambda">Scale parameter &lambda; (lambda)</param>
        /// <param name="min">Lower bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Exponential(<i>lambda</i>, <i>min</i>) using 
        /// the rng instantiation.</returns>
        public static double Exponential(double lambda, double min, RandomStream rng)
        {
            return Exponential(lambda, rng) + min;
        }

        //------------------------- GAMMA DISTRIBUTION -------------------------//

        /// <summary>
        /// Gamma distribution.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <returns>Random real number drawn from Gamma(<i>alpha</i>, 1.0) using the <b>Random</b> class generator.</returns>
        public double Gamma(double alpha)
        {
            return Gamma(alpha, DefaultRandomGenerator);
        }

        /// <summary>
        /// Gamma distribution.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Gamma(<i>alpha</i>, 1.0) using the rng instantiation.</returns>
        public static double Gamma(double alpha, RandomStream rng)
        {
            return Gamma(alpha, 1d, rng);
        }

        /// <summary>
        /// Generalised Gamma-distributed random real number.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="beta">Scale parameter &beta; (beta)</param>
        /// <returns>Random real number drawn from Gamma(<i>alpha</i>, <i>beta</i>) using the <b>Random</b> class generator.</returns>
        public double Gamma(double alpha, double beta)
        {
            return Gamma(alpha, beta, DefaultRandomGenerator);
        }

        /// <summary>
        /// Generalised Gamma-distributed random real number.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="beta">Scale parameter &beta; (beta)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Gamma(<i>alpha</i>, <i>beta</i>) using the rng 
        /// instantiation.</returns>
        public static double Gamma(double alpha, double beta, RandomStream rng)
        {
            return Gamma_function(alpha, beta, rng);
        }

        private static double Gamma_function(double alpha, double beta, RandomStream rng)
        {
            int a = (int)Math.Floor(alpha);
            if (alpha == a) return beta * Gamma_int(a, rng);
            else if (a == 0) return beta * Gamma_fraction(alpha, rng);
            else return beta * (Gamma_int(a, rng) + Gamma_fraction(alpha - a, rng));
        }

        private static double Gamma_int(int na, RandomStream rng)
        {
            const int cutoff = 12;

            if (na < cutoff)
            {
                double prd = 1.0;
                for (int j = 0; j < na; ++j)
                {
                    prd = prd * UniformPositive(rng);
                }
                return -Math.Log(prd);
            }
            else
            {
                return Gamma_large(na, rng);
            }
        }

        private static double Gamma_large(double r, RandomStream rng)
        {
            // Cheng's algorithm as explained in Banks "Discrete-Event System Simulation 4th Ed" pp.301
            
            double a = Math.Sqrt(2 * r - 1);
            double X;
            while (true)
            {
                double Y = Math.Tan(Math.PI * Uniform(rng));
                X = a * Y + r - 1;
                if (X <= 0) continue;
                double Z = Uniform(rng);
                if (Z > (1 + Y * Y) * Math.Exp((r - 1) * Math.Log(X / (r - 1)) - a * Y)) continue;
                break;
            }
            return X;

        }

        private static double Gamma_fraction(double r, RandomStream rng)
        {
            // Ahrens-Dieter algorithm as explained in Banks "Discrete-Event System Simulation 4th Ed" pp.301

            double t;
            double U1;
            double U2;
            double X;
            double b;

            t = Math.E / (r + Math.E);

            do
            {
                U1 = Uniform(rng);
                U2 = UniformPositive(rng);
                
                if (U1 < t)
                {
                    X = Math.Exp(1.0 / r * Math.Log(U2));
                    b = Math.Exp(-X);
                }
                else
                {
                    X = 1 - Math.Log(U2);
                    b = Math.Exp((r - 1) * Math.Log(X));
                }
            }
            while (Uniform(rng) >= b);
            return X;
        }

        //------------------------- GENERALIZED GAMMA DISTRIBUTION -------------------------//

        /// <summary>
        /// Generalised Gamma-distributed random real number.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="beta">Scale parameter &beta; (beta)</param>
        /// <param name="min">Lower bound</param>
        /// <returns>Random real number drawn from Gamma(<i>alpha</i>, <i>beta</i>, <i>min</i>) 
        /// using the <b>Random</b> class generator.</returns>
        public double Gamma(double alpha, double beta, double min)
        {
            return Gamma(alpha, beta, min, DefaultRandomGenerator);
        }

        /// <summary>
        /// Generalised Gamma-distributed random real number.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="beta">Scale parameter &beta; (beta)</param>
        /// <param name="min">Lower bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Gamma(<i>alpha</i>, <i>beta</i>, <i>min</i>) using the 
        /// rng instantiation.</returns>
        public static double Gamma(double alpha, double beta, double min, RandomStream rng)
        {
            return Gamma_function(alpha, beta, rng) + min;
        }

        //------------------------- GEOMETRIC DISTRIBUTION -------------------------//

        /// <summary>
        /// Geometrically distributed random integer.
        /// </summary>
        /// <remarks>Used for failure modeling.</remarks>
        /// <param name="p">Probability of failure</param>
        /// <returns>Random integer drawn from Geometric(<i>p</i>) using the <b>Random</b> class generator.</returns>
        public int Geometric(double p)
        {
            return Geometric(p, DefaultRandomGenerator);
        }

        /// <summary>
        /// Geometrically distributed random integer
        /// </summary>
        /// <remarks>Used for failure modeling.</remarks>
        /// <param name="p">Probability of failure</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random integer drawn from Geometric(<i>p</i>) using the rng instantiation.</returns>
        public static int Geometric(double p, RandomStream rng)
        {
            // modification of the original code to ensure that variates are always >=1
            double u = UniformPositive(rng);
            if (p == 1) return 1;
            return (int)(Math.Log(u) / Math.Log(1.0 - p) + 1);
        }

        //------------------------- GUMBEL DISTRIBUTION -------------------------//

        /// <summary>
        /// Gumbel type I distributed random real number.
        /// </summary>
        /// <param name="a">Shape parameter <i>a</i></param>
        /// <param name="b">Scale parameter b</param>
        /// <returns>Random real number drawn from Gumbel1(<i>a</i>, b) using the <b>Random</b> class 
        /// generator.</returns>
        public double Gumbel1(double a, double b)
        {
            return Gumbel1(a, b, DefaultRandomGenerator);
        }

        /// <summary>
        /// Gumbel type I distributed random real number.
        /// </summary>
        /// <param name="a">Shape parameter <i>a</i></param>
        /// <param name="b">Scale parameter b</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Gumbel1(<i>a</i>, b) using the rng instantiation.</returns>
        public static double Gumbel1(double a, double b, RandomStream rng)
        {
            double u = UniformPositive(rng);

            return (Math.Log(b) - (Math.Log(-Math.Log(u)))) / a;
        }

        //------------------------- GUMBEL DISTRIBUTION -------------------------//

        /// <summary>
        /// Gumbel distributed random real number.
        /// </summary>
        /// <param name="a">Shape parameter <i>a</i></param>
        /// <param name="b">Scale parameter b</param>
        /// <returns>Random real number drawn from Gumbel2(<i>a</i>, b) using the <b>Random</b> 
        /// class generator.</returns>
        public double Gumbel2(double a, double b)
        {
            return Gumbel2(a, b, DefaultRandomGenerator);
        }

        /// <summary>
        /// Gumbel distributed random real number.
        /// </summary>
        /// <param name="a">Shape parameter <i>a</i></param>
        /// <param name="b">Scale parameter b</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Gumbel2(<i>a</i>, b) using the rng instantiation.</returns>
        public static double Gumbel2(double a, double b, RandomStream rng)
        {
            double u = UniformPositive(rng);

            return Math.Pow(-b / (Math.Log(u)), 1.0 / a);
        }

        //------------------------- HYPERGEOMETRIC DISTRIBUTION -------------------------//

        /// <summary>
        /// Hypergeometrically distributed random integer.
        /// </summary>
        /// <param name="n1">Population type I</param>
        /// <param name="n2">Population type II</param>
        /// <param name="t">Trials</param>
        /// <returns>Random integer drawn from HyperGeometric(<i>n1</i>, <i>n2</i>, <i>t</i>) using the 
        /// <b>Random</b> class generator.</returns>
        public int HyperGeometric(int n1, int n2, int t)
        {
            return HyperGeometric(n1, n2, t, DefaultRandomGenerator);
        }

        /// <summary>
        /// Hypergeometrically distributed random integer.
        /// </summary>
        /// <param name="n1">Population type I</param>
        /// <param name="n2">Population type II</param>
        /// <param name="t">Trials</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random integer drawn from HyperGeometric(<i>n1</i>, <i>n2</i>, <i>t</i>) using the rng 
        /// instantiation.</returns>
        public static int HyperGeometric(int n1, int n2, int t, RandomStream rng)
        {
            // This is one algorithm for the calculation of an hypergeometric oportunity, that goes as follows:
            // An urn contains n1 balls of one color and n2 of another.
            // t balls are taken out of the urn without replacement. 
            // What is the probability that k of the balls will be of the first color?

            int n = n1 + n2;
            int j = 0;
            int x = n1;
            int o = (n1 + n2);
            int k = 0;
            if (t > n) t = n;

            if (t < n / 2)
            {
                for (j = 0; j < t; j++)
                {
                    double U = Uniform(rng);
                    if (o * U < x)
                    {
                        k++;
                        if (k == n1) return k;
                        x--;
                    }
                    o--;
                }
                return k;
            }

            for (j = 0; j < n - t; j++)
            {
                double U = Uniform(rng);
                if (o * U < x)
                {
                    k++;
                    if (k == n1) return n1 - k;
                    x--;
                }
                o--;
            }
            return n1 - k;
        }

        //------------------------- LAPLACE DISTRIBUTION -------------------------//

        /// <summary>
        /// Laplace-distributed random real number.
        /// </summary>
        /// <param name="a">Scale parameter <i>a</i></param>
        /// <returns>Random real number drawn from Laplace(<i>a</i>) using the <b>Random</b> class generator.</returns>
        public double Laplace(double a)
        {
            return Laplace(a, DefaultRandomGenerator);
        }

        /// <summary>
        /// Laplace-distributed random real number.
        /// </summary>
        /// <param name="a">Scale parameter <i>a</i></param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Laplace(<i>a</i>) using the rng instantiation.</returns>
        public static double Laplace(double a, RandomStream rng)
        {
            double x;
            do
            {
                x = 2 * Uniform(rng) - 1;
            } while (x == 0);
            if (x < 0)
            {
                return a * Math.Log(-x);
            }
            else return -a * Math.Log(x);
        }

        //------------------------- LOGARITHMIC DISTRIBUTION -------------------------//

        /// <summary>
        /// Logarithmic distributed random integer.
        /// </summary>
        /// <param name="p">Not sure what it is... I suspect it is probability</param>
        /// <returns>Random integer drawn from LogArithmic(<i>p</i>) using the <b>Random</b> class generator.</returns>
        public int LogArithmic(double p)
        {
            return LogArithmic(p, DefaultRandomGenerator);
        }

        /// <summary>
        /// Logarithmic distributed random integer.
        /// </summary>
        /// <param name="p">Not sure what it is... I suspect it is probability</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random integer drawn from LogArithmic(<i>p</i>) using the rng instantiation.</returns>
        public static int LogArithmic(double p, RandomStream rng)
        {
            double a = Math.Log(1 - p);
            double u = UniformPositive(rng);
            if (u >= p) return 1;

            double v = UniformPositive(rng);
            double q = 1 - Math.Exp(a * v);

            if (u <= q * q) return (int)(1 + Math.Log(u) / Math.Log(q));
            else if (u <= q) return 2;
            return 1;
        }

        //------------------------- LOGISTIC DISTRIBUTION -------------------------//

        /// <summary>
        /// Logistic-distributed random real number.
        /// </summary>
        /// <param name="a">Shape parameter <i>a</i></param>
        /// <returns>Random real number drawn from Logistic(<i>a</i>) using the <b>Random</b> class generator.</returns>
        public double Logistic(double a)
        {
            return Logistic(a, DefaultRandomGenerator);
        }

        /// <summary>
        /// Logistic-distributed random real number.
        /// </summary>
        /// <param name="a">Shape parameter <i>a</i></param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Logistic(<i>a</i>) using the rng instantiation.</returns>
        public static double Logistic(double a, RandomStream rng)
        {
            double U;
            do
            {
                U = UniformPositive(rng);
            } while (U == 1);

            double X = Math.Log(U / (1 - U));
            return a * X;
        }

        //------------------------- NORMAL DISTRIBUTION -------------------------//

        /// <summary>
        /// Normally distributed random real number.
        /// </summary>
        /// <returns> Random real number drawn from Normal(1.0, 0.0) using the <b>Random</b> class generator.</returns>
        public double Normal()
        {
            return Normal(DefaultRandomGenerator);
        }

        /// <summary>
        /// Normally distributed random real number.
        /// </summary>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Normal(1.0, 0.0) using the rng instantiation.</returns>
        public static double Normal(RandomStream rng)
        {
            return Normal(1, 0, rng);
        }

        /// <summary>
        /// Normally distributed random real number.
        /// </summary>
        /// <param name="sigma">Standard deviation, &sigma; (sigma)</param>
        /// <returns>Random real number drawn from Normal(<i>sigma</i>, 0.0) using the <b>Random</b> class generator.</returns>
        public double Normal(double sigma)
        {
            return Normal(sigma, DefaultRandomGenerator);
        }

        /// <summary>
        /// Normally distributed random real number.
        /// </summary>
        /// <param name="sigma">Standard deviation, &sigma; (sigma)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Normal(<i>sigma</i>, 0.0) using the rng instantiation.</returns>
        public static double Normal(double sigma, RandomStream rng)
        {
            return Normal(sigma, 0, rng);
        }

        /// <summary>
        /// Normally distributed random real number.
        /// </summary>
        /// <param name="sigma">Standard deviation, &sigma; (sigma)</param>
        /// <param name="mean">Mean</param>
        /// <returns>Random real number drawn from Normal(<i>sigma</i>, <i>mu</i>) using the 
        /// <b>Random</b> class generator.</returns>
        public double Normal(double sigma, double mean)
        {
            return Normal(sigma, mean, DefaultRandomGenerator);
        }

        /// <summary>
        /// Normally distributed random real number.
        /// </summary>
        /// <param name="sigma">Standard deviation, &sigma; (sigma)</param>
        /// <param name="mean">Mean</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Normal(<i>sigma</i>, <i>mu</i>) using the rng instantiation.</returns>
        public static double Normal(double sigma, double mean, RandomStream rng)
        {
            if (sigma == 0) return mean; // a N(0, stdev) results in N(mean, 0) which is simply the mean as the position does not actually vary from the mean, as there is infinitely many points in the middle...
            return rng.NextGaussian() * sigma + mean;
        }

        //------------------------- LOGNORMAL DISTRIBUTION -------------------------//

        /// <summary>
        /// LogNormal distributed random real number.
        /// </summary>
        /// <param name="mu">Scale parameter &mu; (mu)</param>
        /// <param name="sigma">Shape parameter &sigma; (sigma)</param>
        /// <returns>Random real number drawn from LogNormal(<i>mu</i>, <i>sigma</i>) using the <b>Random</b> 
        /// class generator.</returns>
        public double LogNormal(double mu, double sigma)
        {
            return LogNormal(mu, sigma, DefaultRandomGenerator);
        }

        /// <summary>
        /// LogNormal distributed random real number.
        /// </summary>
        /// <param name="mu">Scale parameter &mu; (mu)</param>
        /// <param name="sigma">Shape parameter &sigma; (sigma)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from LogNormal(<i>mu</i>, <i>sigma</i>) using the rng 
        /// instantiation.</returns>
        public static double LogNormal(double mu, double sigma, RandomStream rng)
        {
            return LogNormal(mu, sigma, 0, rng);
        }

        /// <summary>
        /// LogNormal distributed random real number.
        /// </summary>
        /// <param name="mu">Scale parameter &mu; (mu)</param>
        /// <param name="sigma">Shape parameter &sigma; (sigma)</param>
        /// <param name="min">Lower bound</param>
        /// <returns>Random real number drawn from LogNormal(<i>mu</i>, <i>sigma</i>, <i>min</i>) 
        /// using the <b>Random</b> class generator.</returns>
        public double LogNormal(double mu, double sigma, double min)
        {
            return LogNormal(mu, sigma, min, DefaultRandomGenerator);
        }

        /// <summary>
        /// LogNormal distributed random real number.
        /// </summary>
        /// <param name="mu">Scale parameter &mu; (mu)</param>
        /// <param name="sigma">Shape parameter &sigma; (sigma)</param>
        /// <param name="min">Lower bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from LogNormal(<i>mu</i>, <i>sigma</i>, <i>min</i>) using 
        /// the rng instantiation.</returns>
        public static double LogNormal(double mu, double sigma, double min, RandomStream rng)
        {
            double w, x, y;
            do
            {
                x = -1 + 2 * Uniform(rng);
                y = -1 + 2 * Uniform(rng);
                w = x * x + y * y;
            } while (w > 1 || w == 0);

            double a = x * Math.Sqrt(-2 * Math.Log(w) / w);

            return Math.Exp(sigma * a + mu) + min;
        }

        //------------------------- PARETO DISTRIBUTION -------------------------//

        /// <summary>
        /// Pareto distributed random real number.
        /// </summary>
        /// <remarks>Used for multipoint responsiveness evaluation metrics.</remarks>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <returns>Random real number drawn from Pareto(<i>alpha</i>, 1.0) using the <b>Random</b> 
        /// class generator.</returns>
        public double Pareto(double alpha)
        {
            return Pareto(alpha, DefaultRandomGenerator);
        }

        /// <summary>
        /// Pareto distributed random real number.
        /// </summary>
        /// <remarks>Used for multipoint responsiveness evaluation metrics.</remarks>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Pareto(<i>alpha</i>, 1.0) using the rng instantiation.</returns>
        public static double Pareto(double alpha, RandomStream rng)
        {
            return Pareto(alpha, 1, rng);
        }

        /// <summary>
        /// Pareto distributed random real number.
        /// </summary>
        /// <remarks>Used for multipoint responsiveness evaluation metrics.</remarks>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="min">Lower bound</param>
        /// <returns>Random real number drawn from Pareto(<i>alpha</i>, <i>min</i>) using the <b>Random</b> 
        /// class generator.</returns>
        public double Pareto(double alpha, double min)
        {
            return Pareto(alpha, min, DefaultRandomGenerator);
        }

        /// <summary>
        /// Pareto distributed random real number.
        /// </summary>
        /// <remarks>Used for multipoint responsiveness evaluation metrics.</remarks>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="min">Lower bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Pareto(<i>alpha</i>, <i>min</i>) using the rng instantiation.</returns>
        public static double Pareto(double alpha, double min, RandomStream rng)
        {
            double u = UniformPositive(rng);

            return min * Math.Pow(u, -1.0 / alpha);
        }

        //------------------------- POISSON DISTRIBUTION -------------------------//

        /// <summary>
        /// Poisson-distributed random integer.
        /// </summary>
        /// <param name="lambda">Scale parameter &lambda; (lambda)</param>
        /// <returns>Random integer drawn from Poisson(<i>lambda</i>) using the <b>Random</b> class generator.</returns>
        public int Poisson(double lambda)
        {
            return Poisson(lambda, DefaultRandomGenerator);
        }

        /// <summary>
        /// Poisson-distributed random integer.
        /// </summary>
        /// <param name="mu">Scale parameter &mu; (mu)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random integer drawn from Poisson(<i>lambda</i>) using the rng instantiation.</returns>
        public static int Poisson(double mu, RandomStream rng)
        {
            double prob;
            double u = 1;
            int result = 0;

            while (mu > 10)
            {
                int k = (int)(mu * 7.0 / 8.0);
                double x = Gamma_int(k, rng);
                if (x >= mu)
                {
                    return result + Binomial(mu / x, k - 1, rng);
                }
                else
                {
                    result = result + k;
                    mu = mu - x;
                }
            }

            prob = Math.Exp(-mu);
            do
            {
                u = u * Uniform(rng);
                result++;
            } while (u > prob); //make an undetermined but finite number of iterations
            return result - 1;
        }

        //------------------------- RAYLEIGH DISTRIBUTION -------------------------//

        /// <summary>
        /// Rayleigh-distributed random real number.
        /// </summary>
        /// <remarks>Follows function f(<i>x</i>) = (<i>x</i> / &sigma;<sup>2</sup>) * e<sup>(-<i>x</i>2 / (2 * &sigma;2))</sup>,
        /// where <i>x</i> &gt; 0 and &sigma; (sigma) &gt; 0.
        /// 
        /// The Rayleigh random variable is also a special case of the Weibull, with the second parameter of the 
        /// Weibull equal to 2. The Rayleigh distribution is a continuous distribution used to model the magnitude
        /// of a two-dimensional vector whose coordinates are independent and normally distributed.(ExtendSim Help >
        /// Random Number Distributions > Continuous Numbers > Rayleigh)</remarks>
        /// <param name="sigma">Scale parameter &sigma; (sigma)</param>
        /// <returns>Random real number drawn from Rayleigh(<i>sigma</i>) using the <b>Random</b> method 
        /// generator.</returns>
        public double Rayleigh(double sigma)
        {
            return Rayleigh(sigma, DefaultRandomGenerator);
        }

        /// <summary>
        /// Rayleigh-distributed random real number.
        /// </summary>
        /// <remarks>Follows function f(<i>x</i>) = (<i>x</i> / &sigma;<sup>2</sup>) * e<sup>(-<i>x</i>2 / (2 * &sigma;2))</sup>,
        /// where <i>x</i> &gt; 0 and &sigma; (sigma) &gt; 0.
        /// 
        /// The Rayleigh random variable is also a special case of the Weibull, with the second parameter of the 
        /// Weibull equal to 2. The Rayleigh distribution is a continuous distribution used to model the magnitude
        /// of a two-dimensional vector whose coordinates are independent and normally distributed.(ExtendSim Help >
        /// Random Number Distributions > Continuous Numbers > Rayleigh)</remarks>
        /// <param name="sigma">Scale parameter &sigma; (sigma)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Rayleigh(<i>sigma</i>) using the rng instantiation.</returns>
        public static double Rayleigh(double sigma, RandomStream rng)
        {
            double u = UniformPositive(rng);

            return sigma * Math.Sqrt(-2 * Math.Log(u));
        }

        /// <summary>
        /// Generalised Rayleigh-distributed random real number.
        /// </summary>
        /// <remarks>Follows function f(<i>x</i>) = (<i>x</i> / &sigma;<sup>2</sup>) * e<sup>(-<i>x</i>2 / (2 * &sigma;2))</sup>,
        /// where <i>x</i> &gt; 0 and &sigma; (sigma) &gt; 0.
        /// 
        /// The Rayleigh random variable is also a special case of the Weibull, with the second parameter of the 
        /// Weibull equal to 2. The Rayleigh distribution is a continuous distribution used to model the magnitude
        /// of a two-dimensional vector whose coordinates are independent and normally distributed.(ExtendSim Help >
        /// Random Number Distributions > Continuous Numbers > Rayleigh)</remarks>
        /// <param name="sigma">Scale parameter &sigma; (sigma)</param>
        /// <param name="min">Lower bound</param>
        /// <returns>Random real number drawn from Rayleigh(<i>sigma</i>, <i>min</i>) using the <b>Random</b> class generator.</returns>
        public double Rayleigh(double sigma, double min)
        {
            return Rayleigh(sigma, min, DefaultRandomGenerator);
        }

        /// <summary>
        /// Generalised Rayleigh-distributed random real number.
        /// </summary>
        /// <remarks>Follows function f(<i>x</i>) = (<i>x</i> / &sigma;<sup>2</sup>) * e<sup>(-<i>x</i>2 / (2 * &sigma;2))</sup>,
        /// where <i>x</i> &gt; 0 and &sigma; (sigma) &gt; 0.
        /// 
        /// The Rayleigh random variable is also a special case of the Weibull, with the second parameter of the 
        /// Weibull equal to 2. The Rayleigh distribution is a continuous distribution used to model the magnitude
        /// of a two-dimensional vector whose coordinates are independent and normally distributed.(ExtendSim Help >
        /// Random Number Distributions > Continuous Numbers > Rayleigh)</remarks>
        /// <param name="sigma">Scale parameter &sigma; (sigma)</param>
        /// <param name="min">Lower bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Rayleigh(<i>sigma</i>, <i>min</i>) using the rng instantiation.</returns>
        public static double Rayleigh(double sigma, double min, RandomStream rng)
        {
            return (Rayleigh(sigma, rng) + min);
        }

        //------------------------- TRIANGULAR DISTRIBUTION -------------------------//

        /// <summary>
        /// Triangular-distributed random real number.
        /// </summary>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <returns>Random real number drawn from Triangular(<i>min</i>, <i>max</i>) using the <b>Random</b> 
        /// class generator.</returns>
        public double Triangular(double min, double max)
        {
            return Triangular(min, max, DefaultRandomGenerator);
        }

        /// <summary>
        /// Triangular-distributed random real number.
        /// </summary>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Triangular(<i>min</i>, <i>max</i>) using the 
        /// rng instantiation.</returns>
        public static double Triangular(double min, double max, RandomStream rng)
        {
            return Tri_next(0.5, rng) * (max - min) + min;
        }

        /// <summary>
        /// Triangular-distributed random real number.
        /// </summary>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <param name="mode">Mode</param>
        /// <returns>Random real number drawn from Triangular(<i>min</i>, <i>max</i>, <i>mode</i>) using the 
        /// <b>Random</b> class generator.</returns>
        public double Triangular(double min, double max, double mode)
        {
            return Triangular(min, max, mode, DefaultRandomGenerator);
        }

        /// <summary>
        /// Triangular-distributed random real number.
        /// </summary>
        /// <param name="min">Lower bound</param>
        /// <param name="max">Upper bound</param>
        /// <param name="mode">Mode</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Triangular(<i>min</i>, <i>max</i>, <i>mode</i>) using 
        /// the rng instantiation.</returns>
        public static double Triangular(double min, double max, double mode, RandomStream rng)
        {
            if (mode > max)
            {
                double temp = max;
                max = mode;
                mode = temp;
            }

            if ((min >= max))
                return min;
            else
                return Tri_next((mode - min) / (max - min), rng) * (max - min) + min;
        }

        private static double Tri_next(double c, RandomStream rng)
        {
            double u = Uniform(rng);

            if (u < c)
                return Math.Sqrt(c * u);
            else
                return 1 - Math.Sqrt((u - 1) * (c - 1));
        }

        //------------------------- WEIBULL DISTRIBUTION -------------------------//

        /// <summary>
        /// Weibull-distributed random real number.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="beta">Scale parameter &beta; (beta)</param>
        /// <returns>Random real number drawn from Weibull(<i>alpha</i>, <i>beta</i>) using the <b>Random</b> 
        /// class generator.</returns>
        public double Weibull(double alpha, double beta)
        {
            return Weibull(alpha, beta, DefaultRandomGenerator);
        }

        /// <summary>
        /// Weibull-distributed random real number.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="beta">Scale parameter &beta; (beta)</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Weibull(<i>alpha</i>, <i>beta</i>) using the rng instantiation.</returns>
        public static double Weibull(double alpha, double beta, RandomStream rng)
        {
            return Weibull(alpha, beta, 0, rng);
        }

        /// <summary>
        /// Generalised Weibull-distributed random real number.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="beta">Scale parameter &beta; (beta)</param>
        /// <param name="min">Lower bound</param>
        /// <returns>Random real number drawn from Weibull(<i>alpha</i>, <i>beta</i>) using the <b>Random</b> 
        /// class generator.</returns>
        public double Weibull(double alpha, double beta, double min)
        {
            return Weibull(alpha, beta, min, DefaultRandomGenerator);
        }

        /// <summary>
        /// Generalised Weibull-distributed random real number.
        /// </summary>
        /// <param name="alpha">Shape parameter &alpha; (alpha)</param>
        /// <param name="beta">Scale parameter &beta; (beta)</param>
        /// <param name="min">Lower bound</param>
        /// <param name="rng">Random number generator</param>
        /// <returns>Random real number drawn from Weibull(<i>alpha</i>, <i>beta</i>) using the rng instantiation.</returns>
        public static double Weibull(double alpha, double beta, double min, RandomStream rng)
        {
            double u = UniformPositive(rng);

            return beta * Math.Pow(-Math.Log(u), 1d / alpha) + min;
        }

        //------------------------- FUNCTIONS FROM THE MATH CLASS -------------------------//

        /// <summary>Absolute value of double</summary>
        public static double Abs(double d) { return Math.Abs(d); }

        /// <summary>Arc cosine of double</summary>
        public static double Acos(double d) { return Math.Acos(d); }

        /// <summary>Arc sine of double</summary>
        public static double Asin(double d) { return Math.Asin(d); }

        /// <summary>Arc tangent of double</summary>
        public static double Atan(double d) { return Math.Atan(d); }

        /// <summary>y / x</summary>
        public static double Atan2(double y, double x) { return Math.Atan2(y, x); }

        /// <summary>nearest Double greater than or equal to d</summary>
        public static double Ceiling(double d) { return Math.Ceiling(d); }

        /// <summary>Cosine</summary>
        public static double Cos(double d) { return Math.Cos(d); }

        /// <summary>Natural exponent of d</summary>
        public static double Exp(double d) { return Math.Exp(d); }

        /// <summary>nearest Double less than or equal to d</summary>
        public static double Floor(double d) { return Math.Floor(d); }

        /// <summary>Natural log of d</summary>
        public static double Log(double d) { return Math.Log(d); }

        /// max of two doubles
        public static double Max(double val1, double val2) { return Math.Max(val1, val2); }

        /// min of two doubles
        public static double Min(double val1, double val2) { return Math.Min(val1, val2); }

        /// <summary>x raised to the power of y</summary>
        public static double Pow(double x, double y) { return Math.Pow(x, y); }

        /// <summary>Sine of d</summary>
        public static double Sin(double d) { return Math.Sin(d); }

        /// <summary>returns d raised to the power of 0.5</summary>
        public static double Sqrt(double d) { return Math.Sqrt(d); }

        /// <summary>Tangent of d</summary>
        public static double Tan(double d) { return Math.Tan(d); }

        /// <summary>converts radians to degrees</summary>
        public static double ToDegrees(double d) { return d * RAD_TO_DEG; }

        /// <summary>converts degrees to radians</summary>
        public static double ToRadians(double d) { return d * DEG_TO_RAD; }
    }
}
