// Les tests partagent Program.serv, Program.config et Windows Forms : ils tournent l'un après l'autre.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
