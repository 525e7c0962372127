// The host: example SERVER_ADDRESS DATA_FOLDER. Starts at the Login scene, then reads one command a
// line from standard input (see Comandos.Ayuda).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Programa
{
    public static void Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: example SERVER_ADDRESS DATA_FOLDER");
            return;
        }
        Application.persistentDataPath = Path.GetFullPath(args[1]);
        Directory.CreateDirectory(Application.persistentDataPath);
        Escenas.Registrar(args[0]);
        SceneManager.LoadScene(Escenas.Login);
        Comandos.Correr();
        Console.WriteLine(Comandos.Ayuda);
        string linea;
        while ((linea = Console.ReadLine()) != null)
            if (linea.Trim() != string.Empty) Comandos.Ejecutar(linea);
    }
}
