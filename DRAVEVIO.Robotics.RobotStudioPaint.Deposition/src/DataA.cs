/*
 * Holds the physical and process inputs for a paint deposition simulation and turns them into
 * per-step particle quantities. Callers fill the raw values through the properties, SetData,
 * SetSprayPattern and SetPhysicsEngineParameters. SetPaintProcessParameters then converts the user
 * units to SI in place and derives the particle mass, source count and forces from them. That
 * conversion rescales the same fields it reads, so it must run once per set of inputs. Any
 * distance, bell radius, hole forces or diff stored by SetPhysicsEngineParameters before it are
 * rescaled or replaced.
 */
using System;
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
    public class DataA
    {
        /// <summary>
        /// SetPaintProcessParameters rewrites this field in m³/s, so after that call it no longer
        /// holds cc/min.
        /// </summary>
        private float _paintFlow = 1f;                                    // Paint flow rate[cc/min]
        /// <summary>
        /// Becomes kg/m³ after SetPaintProcessParameters multiplies it by 1000.
        /// </summary>
        private float _densityPaint;                                 // Paint density[g / cm3]
        private float _paintSolidContentWeight;
        private float _paintSolidContentVol;
        private float _visc;
        private float _voltage = 0;
        private float _rotation;
        private float _bellRadius = 0.1f;                                     // Bell Radius[mm]
        private float _virtualRadius = 0.5f;                                   // Virtual Radius[mm], distance from virtual application point to the nozzle
        private float _distanceBellSurface = 0.3f;                                // The distance between the Bell to the surface[mm]
        private float _shapingAirFlow;
        /// <summary>
        /// Entered in milliseconds and divided by 1000 in SetPaintProcessParameters; the 0.024
        /// default set here and in the constructor becomes 2.4e-5 s if it is not replaced first.
        /// </summary>
        private float _dt = 0.024f;                                     // Time step per iteration / s
        /// <summary>
        /// Either the caller's array or the 11-entry default built by SetSprayPattern; null until
        /// SetSprayPattern runs.
        /// </summary>
        private float[] _quickRunSprayPattern;
        /// <summary>
        /// Fixed at 4 by the constructor; there is no setter.
        /// </summary>
        private int _iter;
        private bool _isFreshStart;
        
        /// <summary>
        /// Angle in radians, set only by SetPaintProcessParameters and used there for the virtual
        /// radius.
        /// </summary>
        private float _alpha;
        private float _unitLength;
        /// <summary>
        /// Fixed at 60 by the constructor and exposed read-only.
        /// </summary>
        private float _holeNumber;
        private IList<DRAVEVIO.Robotics.RobotStudio.ProjectObject> _selectedParts;
        private string _brushSpecification;

        private float _forceCenterPathDir;
        private float _forceCenterGravity;
        /// <summary>
        /// Mass of paint emitted in one time step, in kg, once SetPaintProcessParameters has run.
        /// </summary>
        private float _massPaint;
        private float _forceHoleTangent;
        private float _forceHoleVertical;
        
        private float _source;                                    // Number of the paint particles dropped per unit time

        private float _diff;

        public float[] QuickRunSprayPattern
        {
            get
            {
                return _quickRunSprayPattern;
            }
            set
            {
                _quickRunSprayPattern = value;
            }
        }
        /// <summary>
        /// Paint density[g / cm3]
        /// </summary>
        public float DensityPaint
        {
            get { return _densityPaint; }
            set { _densityPaint = value; }
        }
        public float PaintSolidContentWeight
        {
            get { return _paintSolidContentWeight; }
            set { _paintSolidContentWeight = value; }
        }
        public float PaintSolidContentVol
        {
            get { return _paintSolidContentVol; }
            set { _paintSolidContentVol = value; }
        }
        /// <summary>
        /// Read-only; only SetPhysicsEngineParameters assigns the viscosity.
        /// </summary>
        public float Visc
        {
            get { return _visc; }
        }
        /// <summary>
        ///  Paint flow rate[cc/min]
        /// </summary>
        public float PaintFlow
        {
            get { return _paintFlow; }
            set { _paintFlow = value; }
        }

        /// <summary>
        /// in kV
        /// </summary>
        public float Voltage
        {
            get { return _voltage; }
            set { _voltage = value; }
        }


        /// <summary>
        /// Round/Min
        /// </summary>
        public float Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        /// <summary>
        /// Bell Radius[mm]
        /// </summary>
        public float BellRadius
        {
            get { return _bellRadius; }
            set { _bellRadius = value; }
        }
        /// <summary>
        /// Virtual Radius[mm], distance from virtual application point to the nozzle
        /// </summary>
        public float VirtualRadius
        {
            get { return _virtualRadius; }
            set { _virtualRadius = value; }
        }

        /// <summary>
        ///   The distance between the Bell to the surface[mm]
        /// </summary>
        public float DistanceBellSurface
        {
            get { return _distanceBellSurface; }
            set { _distanceBellSurface = value; }
        }
        /// <summary>
        ///   Shaping air flow
        /// </summary>
        public float ShapingAirFlow
        {
            get { return _shapingAirFlow; }
            set { _shapingAirFlow = value; }
        }
        /// <summary>
        /// Time Increment (mseconds)
        /// </summary>
        public float Dt
        {
            get { return _dt; }
            set { _dt = value; }
        }
        /// <summary>
        /// Unit Length
        /// </summary>
        public float UnitLength
        {
            get { return _unitLength; }
        }
        public IList<DRAVEVIO.Robotics.RobotStudio.ProjectObject> SelectedParts
        {
            get { return _selectedParts; }
        }
        /// <summary>
        /// Brush Specification
        /// </summary>
        public string BrushSpecification
        {
            get { return _brushSpecification; }
            set { _brushSpecification = value; }
        }
        public bool IsFreshStart
        {
            get { return _isFreshStart; }
            set { _isFreshStart = value; }
        }
        public float ForceCenterPathDir
        {
            get { return _forceCenterPathDir; }
        }
        public float ForceCenterGravity
        {
            get { return _forceCenterGravity; }
        }
        public float MassPaint
        {
            get
            {
                return _massPaint;
            }
            set
            {
                _massPaint = value;
            }
        }
        /// <summary>
        /// atomization tangential pressure on particle (N)
        /// </summary>
        public float ForceHoleTangent
        {
            get { return _forceHoleTangent; }
        }
        /// <summary>
        /// atomization vertical pressure on particle (N)
        /// </summary>
        public float ForceHoleVertical
        {
            get { return _forceHoleVertical; }
        }
        /// <summary>
        /// number of atomizing holes per ring
        /// </summary>
        public float HoleNumber
        {
            get { return _holeNumber; }
        }
        /// <summary>
        /// iteration
        /// </summary>
        public int Iter
        {
            get { return _iter; }
        }
        public float Source
        {
            get { return _source; }
        }
        public float Diff
        {
            get { return _diff; }
        }


        /// <summary>
        /// Seeds values for the unconverted inputs: bell-to-surface distance 0, replacing its 0.3
        /// initializer, 4 iterations, 60 holes and a fresh-start flag. _source and the gravity
        /// force keep these seeds only until SetPaintProcessParameters recomputes them.
        /// </summary>
        public DataA()
        {
            _distanceBellSurface = 0f;
            _source = 100.0f;
            _dt = 0.024f;
            _iter = 4;
            _forceCenterGravity = -0.0098f;
            _holeNumber = 60;
            _isFreshStart = true;
        }
        
        /// <summary>
        /// Set Data
        /// </summary>
        public void SetData(float unitLength,IList<DRAVEVIO.Robotics.RobotStudio.ProjectObject> selectedParts)
        {
            _unitLength = unitLength;
            // The list reference is stored as given, so later changes the caller makes to it show
            // through SelectedParts.
            _selectedParts = selectedParts;
        }

        /// <summary>
        /// Set Spray Pattern
        /// </summary>
        public void SetSprayPattern(float width, float length,float[] sprayPattern)
        {
            // A null pattern builds a fixed 11-entry default profile, indexed 0 to 10.
            if (sprayPattern == null)
            {
                _quickRunSprayPattern = new float[11];
                _quickRunSprayPattern[10] = 0;
                _quickRunSprayPattern[9] = 5;
                _quickRunSprayPattern[8] = 20;
                _quickRunSprayPattern[7] = 75;
                _quickRunSprayPattern[6] = 95;
                _quickRunSprayPattern[5] = 100;
                _quickRunSprayPattern[4] = 97;
                _quickRunSprayPattern[3] = 75;
                _quickRunSprayPattern[2] = 45;
                _quickRunSprayPattern[1] = 15;
                _quickRunSprayPattern[0] = 5;
                return;
            }
            // Stores the caller's array itself, not a copy, so later edits to it change
            // QuickRunSprayPattern.
            _quickRunSprayPattern = sprayPattern;
        }

        /// <summary>
        /// Stores physics inputs as given. If SetPaintProcessParameters runs afterwards, it
        /// overwrites the hole forces and diff and multiplies the distance and bell radius by
        /// 0.001. If it runs before, these values stand unconverted.
        /// </summary>
        public void SetPhysicsEngineParameters(float forceCenterPathDir,float forceHoleTangent, float forceHoleVertical, float visc, float diff, float distanceBellSurface, float bellRadius)
        {
            _forceCenterPathDir = forceCenterPathDir;
            _forceHoleTangent = forceHoleTangent;
            _forceHoleVertical = forceHoleVertical;
            _visc = visc;
            _diff = diff;
            _distanceBellSurface = distanceBellSurface;
            _bellRadius = bellRadius;

        }


        /// <summary>
        /// Set Paint Process Parameters
        /// </summary>
        public void SetPaintProcessParameters()
        {
            // alpha = 30 / 360 × 3.1415925 ≈ 0.2618 rad, whose tangent ≈ 0.268 sets how far the
            // fan widens over the stand-off distance.
            float alpha_deg = 30;//nozCap: 60 deg, disk: 30-50 deg
            _alpha = alpha_deg / 360 * 3.1415925f;

            // In-place conversions: g/cm³ × 1000 gives kg/m³, cc/min × 1e-6 / 60 gives m³/s (300
            // becomes 5e-6), and per-minute rotation / 60 gives per-second.
            _densityPaint *= 1000;
            _paintFlow = _paintFlow * 0.000001f / 60;
            _rotation /= 60;

            // Millimetres to metres; both lengths must be converted before the virtual radius uses
            // them.
            _bellRadius *= 0.001f;

            _distanceBellSurface *= 0.001f;


            // Example: a distance of 300 mm becomes 0.3 m and a bell radius of 30 mm becomes 0.03
            // m, so the virtual radius ≈ 0.3 × 0.268 + 0.03 ≈ 0.110 m.
            _virtualRadius = _distanceBellSurface * (float)System.Math.Tan(_alpha) + _bellRadius;


            // Divided by 1000 and by 60, the same per-minute to per-second pattern used for the
            // paint flow.
            _shapingAirFlow = _shapingAirFlow * 1E-3f / 60;
            _dt /= 1000;
            // Paint per step: 5e-6 m³/s × 0.024 s = 1.2e-7 m³; at 1200 kg/m³ the mass is 1.44e-4
            // kg, which gives a source of 144 and a gravity force ≈ -1.41e-3.
            float volumePaint = _paintFlow * _dt;
            _massPaint = _densityPaint * volumePaint;
            _source = _massPaint * 1E+6f;
            _forceCenterGravity = -_massPaint * 9.81f;
            // Centripetal force m·(2πn)²·r at the bell edge, with n in revolutions per second;
            // rotation and bell radius must already be converted above.
            _forceHoleTangent = _massPaint * 4 * 3.1415925f * 3.1415925f * _bellRadius * _rotation * _rotation;
            float holeArea = 3.1415927E-6f;
            float atomizationDiscThickness = 0.1f;
            float densityG = 1.2041f;               
            // Mass of air per step from the converted flow and time step. The next line squares
            // it, divides by 2 / densityG times the squared hole area, scales it by the disc
            // thickness and negates it.
            float volumeHoleShapingAir = _shapingAirFlow * _dt*densityG;
            _forceHoleVertical = -volumeHoleShapingAir * volumeHoleShapingAir / (2 / densityG * holeArea * holeArea) * atomizationDiscThickness;
            // Depends on the density conversion above, since the paint density must already be in
            // kg/m³.
            _diff = (float)System.Math.Sqrt(densityG / (_densityPaint));
        }
    }
}
