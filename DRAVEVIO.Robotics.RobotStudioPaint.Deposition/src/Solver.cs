/*
 * Advances a grid-based fluid simulation on three-dimensional jagged float arrays that carry one
 * ghost layer on each side, so interior cells run from 1 to the axis size and indices 0 and size +
 * 1 are boundary cells. VelocityStep and DensityStep are the public entry points; both chain
 * AddSource, Diffuse and Advect, and VelocityStep also calls Project before and after advection.
 * Diffuse and Project both rely on LinearSolve, and each stage ends by refreshing the ghost cells
 * through SetBoundary. Time step, diffusion, viscosity, iteration count and unit length are read
 * from the owning PTSAPI's Da on every call, and the scratch arrays are reused by every step.
 */
using System;
using System.Threading.Tasks;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Deposition
{
  internal class Solver
  {
    private PTSAPI _api;
    /// <summary>
    /// Scratch buffer for LinearSolve: each sweep's new values are written here before being copied
    /// back into the target array.
    /// </summary>
    private float[][][] _tmp;
    /// <summary>
    /// In Project, _div receives the scaled velocity differences and _p receives the LinearSolve
    /// result built from them.
    /// </summary>
    private float[][][] _p;
    private float[][][] _div;
    /// <summary>
    /// Bounds of the interior loops; the setters let a caller narrow the region, while SetBoundary
    /// still writes the ghost layers at 0 and size + 1.
    /// </summary>
    private int _iStart;
    private int _iEnd;
    private int _jStart;
    private int _jEnd;
    private int _kStart;
    private int _kEnd;

    public Solver(PTSAPI api, int length, int width, int height)
    {
      _api = api;

      // A size is accepted only when it is above 0 and below 1000; otherwise the field keeps its
      // initializer value of 5, so a length of 1200 gives an axis of 7 cells including ghosts.
      if (length > 0 && length < _maxLength)
      {
        _length = length;
      }
      if (width > 0 && width < _maxWidth)
      {
        _width = width;
      }
      if (height > 0 && height < _maxHeight)
      {
        _height = height;
      }

      _tmp = new float[_length + 2][][];
      _p = new float[_length + 2][][];
      _div = new float[_length + 2][][];

      // Each parallel iteration allocates only its own slot i, so no two threads write the same
      // element.
      Parallel.For(0, _length + 2, i =>
      {
        _tmp[i] = new float[_width + 2][];
        _p[i] = new float[_width + 2][];
        _div[i] = new float[_width + 2][];
        for (int j = 0; j < _width + 2; j++)
        {
          _tmp[i][j] = new float[_height + 2];
          _p[i][j] = new float[_height + 2];
          _div[i][j] = new float[_height + 2];
        }
      });

      // The bounds start at the full interior, from 1 through the axis size.
      _iStart = 1;
      _iEnd = _length;
      _jStart = 1;
      _jEnd = _width;
      _kStart = 1;
      _kEnd = _height;
    }

    #region properties
    public int IStart
    {
      get { return _iStart; }
      set { _iStart = value; }
    }
    public int IEnd
    {
      get { return _iEnd; }
      set { _iEnd = value; }
    }
    public int JStart
    {
      get { return _jStart; }
      set { _jStart = value; }
    }
    public int JEnd
    {
      get { return _jEnd; }
      set { _jEnd = value; }
    }
    public int KStart
    {
      get { return _kStart; }
      set { _kStart = value; }
    }
    public int KEnd
    {
      get { return _kEnd; }
      set { _kEnd = value; }
    }
    #endregion

    #region parameters
    private int _length = 5;
    private int _width = 5;
    private int _height = 5;
    private int _maxLength = 1000;
    private int _maxWidth = 1000;
    private int _maxHeight = 1000;
    #endregion

    #region methods
    private void AddSource(float[][][] x, float[][][] s)
    {
      // Unlike the other stages, this loop includes the ghost layers from start - 1 to end + 1, so
      // boundary cells also receive their source.
      Parallel.For(_iStart - 1, _iEnd + 2, i =>
      {
        Parallel.For(_jStart - 1, _jEnd + 2, j =>
        {
          for (int k = _kStart - 1; k <= _kEnd + 1; k++)
          {
            x[i][j][k] += s[i][j][k];
          }
        });
      });
    }

    /// <summary>
    /// b chooses which pair of faces reverses sign: 1 for X, 2 for Y, 3 for Z; any other value,
    /// such as 0 for density or -1 in Project, copies the neighbouring interior value unchanged.
    /// </summary>
    private void SetBoundary(int b, float[][][] x)
    {
      // Set the boundary that is orthogonal to the Z axis
      Parallel.For(_iStart, _iEnd + 1, i =>
      {
        for (int j = _jStart; j <= _jEnd; j++)
        {
          x[i][j][0] = (b == 3 ? -x[i][j][1] : x[i][j][1]);
          x[i][j][_height + 1] = (b == 3 ? -x[i][j][_height] : x[i][j][_height]);
        }
      });

      // Set the boundary that is orthogonal to the Y axis
      Parallel.For(_iStart, _iEnd + 1, i =>
      {
        for (int j = _kStart; j <= _kEnd; j++)
        {
          x[i][0][j] = (b == 2 ? -x[i][1][j] : x[i][1][j]);
          x[i][_width + 1][j] = (b == 2 ? -x[i][_width][j] : x[i][_width][j]);
        }
      });

      // Set the boundary that is orthogonal to the X axis
      Parallel.For(_jStart, _jEnd + 1, j =>
      {
        for (int i = _kStart; i <= _kEnd; i++)
        {
          x[0][j][i] = (b == 1 ? -x[1][j][i] : x[1][j][i]);
          x[_length + 1][j][i] = (b == 1 ? -x[_length][j][i] : x[_length][j][i]);
        }
      });

      // Edge cells copy their diagonal interior neighbour and are negated when b matches either
      // axis the edge touches; for example, b = 3 negates the edge at j = 0, k = 0 but not the
      // edge at i = 0, j = 0.
      Parallel.For(_iStart, _iEnd + 1, i =>
      {
        x[i][0][0] = (b == 2 || b == 3 ? -x[i][1][1] : x[i][1][1]);
        x[i][_width + 1][0] = (b == 2 || b == 3 ? -x[i][_width][1] : x[i][_width][1]);
        x[i][0][_height + 1] = (b == 2 || b == 3 ? -x[i][1][_height] : x[i][1][_height]);
        x[i][_width + 1][_height + 1] = (b == 2 || b == 3 ? -x[i][_width][_height] : x[i][_width][_height]);
      });

      Parallel.For(_jStart, _jEnd + 1, j =>
      {
        x[0][j][0] = (b == 1 || b == 3 ? -x[1][j][1] : x[1][j][1]);
        x[_length + 1][j][0] = (b == 1 || b == 3 ? -x[_length][j][1] : x[_length][j][1]);
        x[0][j][_height + 1] = (b == 1 || b == 3 ? -x[1][j][_height] : x[1][j][_height]);
        x[_length + 1][j][_height + 1] = (b == 1 || b == 3 ? -x[_length][j][_height] : x[_length][j][_height]);
      });

      Parallel.For(_kStart, _kEnd + 1, k =>
      {
        x[0][0][k] = (b == 1 || b == 2 ? -x[1][1][k] : x[1][1][k]);
        x[_length + 1][0][k] = (b == 1 || b == 2 ? -x[_length][1][k] : x[_length][1][k]);
        x[0][_width + 1][k] = (b == 1 || b == 2 ? -x[1][_width][k] : x[1][_width][k]);
        x[_length + 1][_width + 1][k] = (b == 1 || b == 2 ? -x[_length][_width][k] : x[_length][_width][k]);
      });

      // Corners are set last because they average three edge cells written above, with a weight of
      // 0.33f, so a corner whose three neighbours are all 1 becomes 0.99.
      x[0][0][0] = 0.33f * (x[1][0][0] + x[0][1][0] + x[0][0][1]);
      x[0][0][_height + 1] = 0.33f * (x[1][0][_height + 1] + x[0][1][_height + 1] + x[0][0][_height]);
      x[0][_width + 1][0] = 0.33f * (x[1][_width + 1][0] + x[0][_width][0] + x[0][_width + 1][1]);
      x[0][_width + 1][_height + 1] = 0.33f * (x[1][_width + 1][_height + 1] + x[0][_width][_height + 1] + x[0][_width + 1][_height]);
      x[_length + 1][0][0] = 0.33f * (x[_length][0][0] + x[_length + 1][1][0] + x[_length + 1][0][1]);
      x[_length + 1][0][_height + 1] = 0.33f * (x[_length][0][_height + 1] + x[_length + 1][1][_height + 1] + x[_length + 1][0][_height]);
      x[_length + 1][_width + 1][0] = 0.33f * (x[_length][_width + 1][0] + x[_length + 1][_width][0] + x[_length + 1][_width + 1][1]);
      x[_length + 1][_width + 1][_height + 1] = 0.33f * (x[_length][_width + 1][_height + 1] + x[_length + 1][_width][_height + 1] + x[_length + 1][_width + 1][_height]);
    }

    private void LinearSolve(int b, float[][][] x, float[][][] x0, float a, float c)
    {
      float cRecip = 1.0f / c;
      // Each of the Iter sweeps is a Jacobi update: new values are computed from the old x into
      // _tmp and then copied back, so rows can run in parallel without reading half-updated
      // neighbours. With Iter at 0, x is left unchanged and no boundary is set.
      for (int k = 0; k < _api.Da.Iter; k++)
      {
        Parallel.For(_iStart, _iEnd + 1, i =>
        {
          for (int j = _jStart; j <= _jEnd; j++)
          {
            for (int m = _kStart; m <= _kEnd; m++)
            {
              _tmp[i][j][m] = (x0[i][j][m] + a * (x[i - 1][j][m] + x[i + 1][j][m]
                           + x[i][j - 1][m] + x[i][j + 1][m] + x[i][j][m - 1] + x[i][j][m + 1])) * cRecip;
            }
          }
        });

        Parallel.For(_iStart, _iEnd + 1, i =>
        {
          for (int j = _jStart; j <= _jEnd; j++)
          {
            for (int m = _kStart; m <= _kEnd; m++)
            {
              x[i][j][m] = _tmp[i][j][m];
            }
          }
        });

        // Ghost cells are refreshed after every sweep because the next sweep reads them as
        // neighbours.
        SetBoundary(b, x);

      }
    }

    private void Diffuse(int b, float di, float[][][] x, float[][][] x0)
    {
      // a grows with the total cell count; for example, Dt 0.1, diffusion 0.0001 and a 10 by 10 by
      // 10 grid give a = 0.01 and c = 1.06.
      float a = _api.Da.Dt * di * _length * _width * _height;
      LinearSolve(b, x, x0, a, 1 + 6 * a);
    }

    private void Advect(int b, float[][][] d, float[][][] d0, float[][][] u, float[][][] v, float[][][] w)
    {
      float localDt = System.Math.Min(System.Math.Min(_length, _width), _height) * _api.Da.Dt;
      int x0, x1, y0, y1, z0, z1;
      float x, y, z, s0, s1, t0, t1, r0, r1;

      float i0 = localDt;
      float j0 = localDt;
      float k0 = localDt;

      // Each back-trace scale uses the size of its own axis, which overwrites the localDt values above.
      i0 = _api.Da.Dt * _length;
      j0 = _api.Da.Dt * _width;
      k0 = _api.Da.Dt * _height;

      // These loops run serially, unlike the parallel loops in the other stages.
      for (int i = _iStart; i <= _iEnd; i++)
      {
        for (int j = _jStart; j <= _jEnd; j++)
        {
          for (int k = _kStart; k <= _kEnd; k++)
          {
            // Back-trace: the cell index minus the scaled velocity; for example, i = 3, i0 = 2 and
            // u = 0.5 give x = 2.
            x = i - i0 * u[i][j][k];
            y = j - j0 * v[i][j][k];
            z = k - k0 * w[i][j][k];

            #region Set ranges
            // Clamping to the range 0.5 to size + 0.5 keeps x0 between 0 and size and x1 between 1
            // and size + 1, inside the ghost-padded array.
            if (x < 0.5f) x = 0.5f;
            if (x > _length + 0.5f) x = _length + 0.5f;
            x0 = (int)x;
            x1 = x0 + 1;
            if (y < 0.5f) y = 0.5f;
            if (y > _width + 0.5f) y = _width + 0.5f;
            y0 = (int)y;
            y1 = y0 + 1;
            if (z < 0.5f) z = 0.5f;
            if (z > _height + 0.5f) z = _height + 0.5f;
            z0 = (int)z;
            z1 = z0 + 1;
            #endregion

            // s, t and r are the fractional weights along each axis; in the example above, x = 2
            // gives s1 = 0, so only the x0 = 2 slice contributes to the eight-point blend.
            s1 = x - x0;
            s0 = 1 - s1;
            t1 = y - y0;
            t0 = 1 - t1;
            r1 = z - z0;
            r0 = 1 - r1;

            d[i][j][k] = s0 * t0 * r0 * d0[x0][y0][z0]
                       + s0 * t1 * r0 * d0[x0][y1][z0]
                       + s1 * t0 * r0 * d0[x1][y0][z0]
                       + s1 * t1 * r0 * d0[x1][y1][z0]
                       + s0 * t0 * r1 * d0[x0][y0][z1]
                       + s0 * t1 * r1 * d0[x0][y1][z1]
                       + s1 * t0 * r1 * d0[x1][y0][z1]
                       + s1 * t1 * r1 * d0[x1][y1][z1];
          }
        }
      }
      SetBoundary(b, d);
    }

    private void Project(float[][][] u, float[][][] v, float[][][] w)
    {
      // UnitLength serves as the cell spacing h.
      float h = _api.Da.UnitLength;

      Parallel.For(_iStart, _iEnd + 1, i =>
      {
        for (int j = _jStart; j <= _jEnd; j++)
        {
          for (int m = _kStart; m <= _kEnd; m++)
          {
            // Each entry is -h times the summed central velocity differences along the three axes,
            // scaled by 1/3, and the solved field is reset to 0 before LinearSolve starts.
            _div[i][j][m] = -h * (u[i + 1][j][m] - u[i - 1][j][m]
                              + v[i][j + 1][m] - v[i][j - 1][m]
                              + w[i][j][m + 1] - w[i][j][m - 1]) * 0.3333333f;
            _p[i][j][m] = 0;
          }
        }
      });

      SetBoundary(-1, _div);
      SetBoundary(-1, _p);
      // With a = 1 and c = 6, each sweep sets a cell to its _div value plus the sum of its six
      // neighbours, divided by 6.
      LinearSolve(-1, _p, _div, 1, 6);

      Parallel.For(_iStart, _iEnd + 1, i =>
      {
        for (int j = _jStart; j <= _jEnd; j++)
        {
          for (int m = _kStart; m <= _kEnd; m++)
          {
            // Each velocity component loses the central difference of the solved field along its
            // own axis; the boundary calls below then use 1, 2 and 3 so each component reverses
            // sign at the faces normal to it.
            u[i][j][m] -= (_p[i + 1][j][m] - _p[i - 1][j][m]) / 3f / h;
            v[i][j][m] -= (_p[i][j + 1][m] - _p[i][j - 1][m]) / 3f / h;
            w[i][j][m] -= (_p[i][j][m + 1] - _p[i][j][m - 1]) / 3f / h;
          }
        }
      });

      SetBoundary(1, u);
      SetBoundary(2, v);
      SetBoundary(3, w);
    }

    /// <summary>
    /// x0 holds the source on entry and is overwritten with the diffused field; the advected result
    /// ends up in x.
    /// </summary>
    public void DensityStep(float[][][] x, float[][][] x0, float[][][] u, float[][][] v, float[][][] w)
    {
      AddSource(x, x0);

      Diffuse(0, _api.Da.Diff, x0, x);
      Advect(0, x, x0, u, v, w);
    }

    /// <summary>
    /// The arrays trade roles: u, v and w gain their sources and are diffused into u0, v0 and w0,
    /// which are projected and then used as the velocity that advects them back into u, v and w,
    /// followed by a final projection. On return u, v and w hold the new velocity, while u0, v0 and
    /// w0 hold intermediate values.
    /// </summary>
    public void VelocityStep(float[][][] u, float[][][] v, float[][][] w, float[][][] u0, float[][][] v0, float[][][] w0)
    {
      AddSource(u, u0);
      AddSource(v, v0);
      AddSource(w, w0);

      Diffuse(1, _api.Da.Visc, u0, u);
      Diffuse(2, _api.Da.Visc, v0, v);
      Diffuse(3, _api.Da.Visc, w0, w);

      Project(u0, v0, w0);

      Advect(1, u, u0, u0, v0, w0);
      Advect(2, v, v0, u0, v0, w0);
      Advect(3, w, w0, u0, v0, w0);

      Project(u, v, w);
    }
    #endregion
  }
}
