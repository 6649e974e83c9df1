using UnityEngine;


/// <summary>
/// Builds a curve through points given one at a time. Each segment is X = Ax·t² + Bx·t + Cx (Y
/// likewise) for t from 0 to 1, starting at the previous point and ending at the new one.
/// </summary>
public class SplineManager : MonoBehaviour {

    int NPunti = 0;    // Numero dei punti già iseriti
    float XOld;       // Coordinata X dell'ultimo punto inserito
    float YOld;       // Coordinata Y dell'ultimo punto inserito
    float Ax;	        // Coefficienti polinomio a x
    float Ay;	        // dell'interpolatore
    float Bx;
    float By;
    float Cx;
    float Cy;
    float AxOld;
    float AyOld;      // Stesso in corrispondenza
    float BxOld;
    float ByOld;	// del punto precedente
    float CxOld;
    float CyOld;
    float MinRaggio;	// Raggio min e max di curvatura
    float MaxRaggio;

    float CoeffSmoothing = 0.98f;

    float VelX;	// Current mouse speed
    float VelY;
    float VelXOld;	// Previous mouse speed
    float VelYOld;

    private void Start()
    {

    }

    private void Update()
    {
        
    }

    void SplineNuovo(float X, float Y)      // Inserisce un nuovo punto e traccia l'interpolazione
    {
        float Distanza;

        // NPunti decides the fit: zero stores an origin, one gives a straight segment, two or more
        // give a parabola.
        switch (NPunti)
        {
            case 0:	// primo punto, non ci sono vecchi valori
                XOld = X;
                YOld = Y;
                NPunti = 1;
                DisegnaOrigine(X, Y);
                return;

            // A is zero here, so the segment is straight and k4 comes out 0.
            case 1:	// secondo punto, interpola linearmente
                Ax = 0;
                Ay = 0;
                Bx = X - XOld;
                By = Y - YOld;
                Cx = XOld;
                Cy = YOld;
                break;

            default:	// almento tre punti già inseriti
                Cx = XOld;
                Cy = YOld;
                // This is the previous segment's slope at t=1 (2A+B), so the new segment starts in
                // the same direction. If it is longer than 200 it is scaled down to 200.
                Bx = 2 * AxOld + BxOld;
                By = 2 * AyOld + ByOld;
                float BMod = Mathf.Sqrt(Bx * Bx + By * By);
                if (BMod > 200)
                {
                    Bx = Bx * 200 / BMod;
                    By = By * 200 / BMod;
                    BMod = Mathf.Sqrt(Bx * Bx + By * By);
                }
                // Chosen so the segment ends on the new point at t=1. With Cx=0, Bx=10 and X=30,
                // Ax=20, and 20+10+0=30.
                Ax = X - Bx - Cx;
                Ay = Y - By - Cy;
                break;
        }

        // -1 marks MinRaggio as unset, so the first sample always sets it.
        MinRaggio = -1;	// Inizializza le variabili per l'analisi della curvatura
        MaxRaggio = 0;

        Distanza = Mathf.Sqrt(Mathf.Pow(X - XOld, 2) + Mathf.Pow(Y - YOld, 2)); // Calcola la distanza dal p.to precedente

        SplineDisegna(Distanza);	// Disegna il tratto

        NPunti++;			// Aggiorna le variabili del p.to
        XOld = X;			// precedente con quelle di
        YOld = Y;			// quello appena inserito
        AxOld = Ax;
        AyOld = Ay;
        BxOld = Bx;
        ByOld = By;
        CxOld = Cx;
        CyOld = Cy;

        return;
    }

    void SplineDisegna(float Distanza)      // Disegna il tratto di interpolazione
    {
        float DeltaT;		// Passo Intervallo di t
        int NanX;			// Parametri per tenere conto del 
        int NanY;			// problema dei punti contigui
        int XPix;
        int YPix;
        float X;
        float Y;

        // --- Parametri usati per il calcolo del raggio di curvatura  -----

        float k1 = 4 * (Ax * Ax + Ay * Ay);
        float k2 = 4 * (Ax * Bx + Ay * By);
        float k3 = Bx * Bx + By * By;
        float k4 = Mathf.Abs(2 * (Ax * By - Ay * Bx));

        // --- Ciclo di tracciamento del tratto  -----------------

        DeltaT = 1 / (2 * Distanza);
        float T = 0;
        NanX = 0;
        NanY = 0;

        int i = 1;
        for (i = 1; i < 2 * Distanza; i++)
        {

            X = Ax * T * T + Bx * T + Cx;
            Y = Ay * T * T + By * T + Cy;

            XPix = (int)X;
            YPix = (int)Y;

            NanX = XPix;
            NanY = YPix;

            // ---- Calcolo del minimo e massimo raggio di curvatura -------

            float k = k1 * T * T + k2 * T + k3;
            k = Mathf.Sqrt(Mathf.Pow(k, 3));
            float Raggio;
            // When k4 is 0 the segment is straight, so the radius is taken as 1e9.
            if (k4 == 0)
                Raggio = 1e9f;
            else
                Raggio = k / k4;

            if (Raggio > MaxRaggio)
                MaxRaggio = Raggio;
            if (Raggio < MinRaggio || MinRaggio < 0)
                MinRaggio = Raggio;

            // -------------------------------------------------------------

            T += DeltaT;

        }
    }

    void DisegnaOrigine(float X, float Y)
    {
    }

    private void Foglio_MouseDown()
    {
        SplineNuovo(5f, 5f);
    }
}
