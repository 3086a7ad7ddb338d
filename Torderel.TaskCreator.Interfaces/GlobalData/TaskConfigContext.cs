/*
 * Where a task creator run takes the task definitions from: the task configuration file whose path
 * the application configuration holds (Default), a task configuration file given on the command
 * line (TaskKonfig), or the command-line arguments themselves (Arguments).
 */
namespace Torderel.TaskCreator.Interfaces.GlobalData
{
    public enum TaskConfigContext
    {
        Default,
        TaskKonfig,
        Arguments
    }
}
